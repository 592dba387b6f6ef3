/*
 * Base for card views. OnSetData takes a CommonCardInfo, looks up its card template unless the
 * template id is -1, then calls the subclass hook OnSetCommonCardInfo. Clicks, long clicks and
 * long-click releases are logged and dispatched as local events that carry the card's transfer id.
 * Before its event, a long click also tells the card detail panel that the card cannot be bought.
 * Shadow and selectable state are stored here and forwarded to abstract hooks that subclasses
 * implement.
 */
using UnityEngine;
using NetMessageCommon;
using LocalModels;
using LocalModels.Bean;

public abstract class CardAvatar : Avatar
{
    protected bool m_IsStaticShadow = true;

    private CommonCardInfo m_cardInfo;

    private Card_Card m_cardTemplate;

    public CommonCardInfo CardInfo { get { return m_cardInfo; } }

    public Card_Card CardTemplate { get { return m_cardTemplate; } }

    public bool IsStaticShadow { get { return m_IsStaticShadow; } }
    public bool IsCanSelect { get { return m_IsCanSelect; } }

    protected bool m_IsCanSelect;

    protected override void OnSetData(object data)
    {
        m_cardInfo = data as CommonCardInfo;
        // A template id of -1 means the card has no template, so CardTemplate returns null for it.
        if (CardInfo.cardTemplateId == -1)
        {
            m_cardTemplate = null;
        }
        else
        {
            m_cardTemplate =
                LocalModelManager.Instance.GetCard_CardModelInstance().GetElementById(CardInfo.cardTemplateId);
        }
        // The hook runs only after both the info and the template are set, so subclasses can read
        // CardInfo and CardTemplate.
        OnSetCommonCardInfo();
    }

    protected override void OnClickAvatar()
    {
        LogUtil.Info("click CardAvatar TransferId = " + CardInfo.cardTransferId + " TemplateId = " + CardInfo.cardTemplateId);
        GameUtil.DispatchEvent((int)LocalMessageType.CardAvatarClick, CardInfo.cardTransferId);
    }

    protected override void OnLongClickAvatar()
    {
        LogUtil.Info("long click CardAvatar TransferId = " + CardInfo.cardTransferId + " TemplateId = " + CardInfo.cardTemplateId);
        Singleton<ViewModuleManager>.getSingleton().getViewModule<CardDetailPanelViewModule>(
            ViewModuleName.CardDetailPanelViewModule).SetCannotBuy(true);
        GameUtil.DispatchEvent((int)LocalMessageType.CardAvatarLongClickStart, CardInfo.cardTransferId);
    }

    protected override void OnLongClickAvatarRelease()
    {
        LogUtil.Info("long click release CardAvatar TransferId = " + CardInfo.cardTransferId + " TemplateId = " + CardInfo.cardTemplateId);
        GameUtil.DispatchEvent((int)LocalMessageType.CardAvatarLongClickEnd, CardInfo.cardTransferId);
    }

    protected abstract void OnSetCommonCardInfo();

    public void TurnOnOffGaget(bool show)
    {
        var gameObjectMap = GameUtil.collectAllGameObjects(gameObject);
        // Looks up the child named Gaget among the avatar's collected game objects.
        var gaget = gameObjectMap["Gaget"];
        gaget.SetActive(show);
    }

    public void TurnOnOffRealtimeShadow(bool onOff)
    {
        // Static shadow is the inverse of real-time shadow: turning real-time on makes
        // IsStaticShadow false.
        m_IsStaticShadow = !onOff;
        OnTurnOnOffRealtimeShadow(onOff);
    }

    public void TurnOnOffCanSelect(bool onOff)
    {
        // The hook runs only when the value changes. A repeat call with the same value only
        // rewrites the field.
        if (m_IsCanSelect != onOff)
        {
            m_IsCanSelect = onOff;
            OnTurnOnOffCanSelect(onOff);
        }
        else
        {
            m_IsCanSelect = onOff; // 只要调用了就覆盖下状态吧，有时候好似不靠谱啊
        }
    }
    protected abstract void OnTurnOnOffRealtimeShadow(bool onOff);

    protected abstract void OnTurnOnOffCanSelect(bool onOff);

}
