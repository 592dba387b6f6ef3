/*
 * Shows the game's discarded cards ten per page. Each refresh destroys the previous panels and
 * builds panels for the current page from Game.CardsRubbish. The previous and next buttons move
 * the page within 1 to m_maxPage and refresh. Clicking a card loads its detail sprite into an
 * overlay, and closing the overlay releases the sprite. Closing the view resets the page to 1.
 */
using System;
using System.Collections.Generic;
using GameLogic;
using UnityEngine;
using UnityEngine.UI;

public class RubbishCardPanelViewModule : ViewModule
{
    private readonly int MAX_CARD_PER_PAGE = 10;

    private int m_maxPage;
    /// <summary>
    /// The page number is one-based and is reset in OnClose.
    /// </summary>
    private int m_curPage = 1;

    private List<ViewModules.ViewCommon.CardInHandPanel> m_cardItemList = new List<ViewModules.ViewCommon.CardInHandPanel>();

    private GameObject m_objCardGroup;
    private GameObject m_objNextButton;
    private GameObject m_objPreviousButton;
    private GameObject m_objDetailCard;
    private GameObject m_objDetailCardPanel;
    private GameObject m_Mask;

    /// <summary>
    /// Kept so onCloseDetailPanel can unload the same resource that onCardItemClicked loaded.
    /// </summary>
    protected string m_cardDetailResPath;

    private GameLogic.Card m_clickedCard;

    public RubbishCardPanelViewModule()
    {
    }

    public override string OnGetModuleName()
    {
        return ViewModuleName.RubbishCardPanelViewModule;
    }

    public override void OnSubscribeEvents(EventSystem eventSystem)
    {
    }

    public override void OnHandleEvent(EventObject eventObject)
    {
    }

    public override GameObject OnCreate()
    {
        UnityEngine.Object uiObject = ResourcesManager.Load("UI/RubbishCardPanel", typeof(GameObject), false);
        GameObject rootObject = (GameObject)GameObject.Instantiate(uiObject);
        var all = ViewTools.collectAllGameObjects(rootObject);

        m_objCardGroup = all["PG_CardGroup"];
        m_objPreviousButton = all["PG_PreviousPage"];
        m_objNextButton = all["PG_NextPage"];
        m_objDetailCard = all["PG_DetailCardImg"];
        m_objDetailCardPanel = all["PG_DetailCardPanel"];
        m_Mask = all["PG_Mask"];

        ViewTools.subscribeButtonEvent(m_objPreviousButton, onButtonPrevious, true);
        ViewTools.subscribeButtonEvent(m_objNextButton, onButtonNext, true);
        ViewTools.subscribeButtonEvent(all["PG_CloseButton"], onButtonClose, true);

        // Clicking either the overlay or the enlarged card closes the detail view.
        ViewTools.subscribeButtonEvent(m_objDetailCardPanel, onCloseDetailPanel, true);
        ViewTools.subscribeButtonEvent(m_objDetailCard, onCloseDetailPanel, true);

        // A click on the mask also closes the whole view, with the same sound as the close button.
        ViewTools.subscribeButtonEvent(m_Mask, onButtonClose, true);

        return rootObject;
    }

    public override void OnOpen()
    {
        Refresh();
    }

    public override void OnClose()
    {
        m_objCardGroup = null;
        m_objPreviousButton = null;
        m_objNextButton = null;
        m_curPage = 1;

        ClearAll();
    }

    public override void OnRefresh()
    {
        ClearAll();
        GameLogic.Game game = GameUtil.getGameDataModule().Game;
        List<GameLogic.Card> lstRubbishCards = game.CardsRubbish;
        CalucateMaxPage(lstRubbishCards.Count);

        var itemPrefab = ResourcesManager.Load("UI/Component/CardInHandPanel", typeof(GameObject), false);

        // On page 3 the start index is 20. With 25 cards the loop builds indexes 20 to 24. Each
        // panel receives its index in the whole list, not its position on the page.
        int startIndex = (m_curPage - 1) * MAX_CARD_PER_PAGE;
        for (int i = startIndex; i < Math.Min(startIndex + MAX_CARD_PER_PAGE, lstRubbishCards.Count); i++)
        {
            var item = new ViewModules.ViewCommon.CardInHandPanel();
            item.Create(m_objCardGroup, itemPrefab, i, onCardItemClicked, lstRubbishCards[i]);
            item.SetData(lstRubbishCards[i]);
            m_cardItemList.Add(item);
        }
    }

    private void CalucateMaxPage(int cardCount)
    {
        // The page count is rounded up, so 21 cards give 3 pages. An empty list gives 0, which is
        // raised to 1 so the paging bounds stay valid.
        m_maxPage = (int)Math.Ceiling((float)cardCount / (float)MAX_CARD_PER_PAGE);
        if (m_maxPage < 1)
        {
            m_maxPage = 1;
        }
    }

    public override void ClearAll()
    {
        foreach (ViewModules.ViewCommon.CardInHandPanel item in m_cardItemList)
        {
            item.Destory();
        }
        m_cardItemList.Clear();
    }

    public void onCloseDetailPanel()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        var image = m_objDetailCard.GetComponent<Image>();
        // Resources are released only when a sprite is set: the loaded asset is unloaded, the
        // instantiated copy destroyed, the reference cleared and unused assets collected.
        if (image.sprite != null)
        {
            ResourcesManager.Unload(m_cardDetailResPath, typeof(Sprite));
            GameObject.Destroy(image.sprite);
            image.sprite = null;
            Resources.UnloadUnusedAssets();
        }
        m_objDetailCardPanel.SetActive(false);
    }

    public void onCardItemClicked(int index, object data)
    {
        GameUtil.PlaySound("UI/xuanpaikan", false);
        LogUtil.Info("click CardInHandPanel. index = " + index);

        m_clickedCard = (GameLogic.Card)data;

        {
            // The detail resource path joins the atlas texture path and the card's resource name
            // with a colon.
            TPFrameInfo tpframeInfo = Singleton<TPFrameManager>.getSingleton().GetTPFrameInfoBySourceResourceName(TPFrameName.CardDetailInUI, m_clickedCard.Template.CardDetailInHandFaceResPathForUI.ToString());
            m_cardDetailResPath = tpframeInfo.texturePath + ":" + m_clickedCard.Template.CardDetailInHandFaceResPathForUI;
        }

        var objPrefab = (Sprite)ResourcesManager.Load(m_cardDetailResPath, typeof(Sprite), false);
        // A copy of the sprite is assigned, and this copy is what onCloseDetailPanel destroys.
        m_objDetailCard.GetComponent<Image>().sprite = GameObject.Instantiate<Sprite>(objPrefab);

        var aniView = m_objDetailCard.GetComponent<Animation>();
        // The component's default clip is played by name each time a card is clicked.
        aniView.Play(aniView.clip.name);

        m_objDetailCardPanel.SetActive(true);
    }

    public void onButtonPrevious()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        // On page 1 the page stays at 1 and no refresh happens.
        m_curPage = m_curPage - 1;
        if (m_curPage < 1)
        {
            m_curPage = 1;
            return;
        }

        Refresh();
    }

    public void onButtonNext()
    {
        GameUtil.PlaySound("UI/U02_anniu", false);
        // The page is clamped to the m_maxPage computed by the last refresh. On the last page
        // nothing is rebuilt.
        m_curPage = m_curPage + 1;
        if (m_curPage > m_maxPage)
        {
            m_curPage = m_maxPage;
            return;
        }

        Refresh();
    }

    public void onButtonClose()
    {
        GameUtil.PlaySound("UI/A14_shezhi2", false);
        CloseThisViewModule();
    }

}
