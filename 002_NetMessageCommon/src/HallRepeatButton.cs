/*
 * Drives one hall room button in a repeat view from hall-room configuration plus live counts
 * passed in by the caller. setRoomButtonType sets the background picture and formats the localised
 * title with gold and food values. It then fades a matching-status area in or out depending on how
 * many players are waiting, and lights up to three indicator objects. The fade checks read the
 * current alpha of an AffectChildrenGameObject on that area, so a trigger fires only when the area
 * is not already in the target state. SetCurStyle and ChangeSize resize and reposition the
 * background for other layouts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GameLogic;
using UIExtend;
using LocalModels.Bean;
using NetMessageCommon;
using ViewModules.ViewCommon;

class HallRepeatButton : RepeatViewItem
{
    private Text m_textButton;
    private GameObject m_textObj;
    private GameObject m_ClickBackImg;
    private GameObject m_textWantToMatchPlayerCount;
    private GameObject m_textPlayingPlayerCount;

    private GameObject m_MatchingStatArea;

    private GameObject m_Green1;
    private GameObject m_Green2;
    private GameObject m_Green3;

    protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
    {
        m_textObj = allGameObjects["PG_Info"];
        m_textWantToMatchPlayerCount = allGameObjects["PG_WantToMatchPlayerCountText"];
        m_textPlayingPlayerCount = allGameObjects["PG_PlayingPlayerCountText"];
        m_textButton = m_textObj.GetComponent<Text>();
        m_ClickBackImg = allGameObjects["PG_Room_Img"];
        m_MatchingStatArea = allGameObjects["PG_MatchingStatArea"];

        m_Green1 = allGameObjects["PG_Green1"];
        m_Green2 = allGameObjects["PG_Green2"];
        m_Green3 = allGameObjects["PG_Green3"];
    }

    protected override void OnRefresh()
    {
        ;
    }

    /// <summary>
    /// Lights as many of the three indicators as there are players waiting: 2 turns on Green1 and
    /// Green2 only. Values above 3 or below 0 match no case and leave the indicators as they were.
    /// </summary>
    private void showMatchingStat(int wantToMatchPlayerCount)
    {
        switch (wantToMatchPlayerCount)
        {
            case 0:
                m_Green1.SetActive(false);
                m_Green2.SetActive(false);
                m_Green3.SetActive(false);
                break;
            case 1:
                m_Green1.SetActive(true);
                m_Green2.SetActive(false);
                m_Green3.SetActive(false);
                break;
            case 2:
                m_Green1.SetActive(true);
                m_Green2.SetActive(true);
                m_Green3.SetActive(false);
                break;
            case 3:
                m_Green1.SetActive(true);
                m_Green2.SetActive(true);
                m_Green3.SetActive(true);
                break;

        }
    }



    public void setRoomButtonType(int gameConfigId,int Gold,int food,int wantToMatchPlayerCount,int playingPlayerCount)
    {
        HallRoomConfig_HallRoomConfig hallRoomConfigTemplate = LocalModels.LocalModelManager.Instance.GetHallRoomConfig_HallRoomConfigModelInstance().GetElementById(gameConfigId);
        
        string path = hallRoomConfigTemplate.ShowPicture;
        // An empty picture path keeps the sprite already on the image.
        if(path.Length > 0)
        {
            Sprite showPic = (Sprite)Resources.Load(path, typeof(Sprite));
            m_ClickBackImg.GetComponent<Image>().sprite = showPic;
        }

        string key = hallRoomConfigTemplate.Title;//也就是u_key
        if (key!=null&&key.Length > 0)
        {
            // The title is a format string from the simplified-Chinese string table; {0} receives
            // Gold and {1} receives food.
            string formatedStringTemplate = LocalModels.LocalModelManager.Instance.GetLocalString_ChineseSimpleModelInstance().GetElementById(key).Value;
            int keyType = hallRoomConfigTemplate.TitleType;
            m_textButton.text = String.Format(formatedStringTemplate,Gold,food);

            if(wantToMatchPlayerCount>0)
            {
                m_textWantToMatchPlayerCount.GetComponent<Text>().text = wantToMatchPlayerCount.ToString();
                m_textPlayingPlayerCount.GetComponent<Text>().text = playingPlayerCount.ToString();
                // Fades in only from fully transparent, so repeated calls while players are
                // waiting do not restart the animation.
                if(m_MatchingStatArea.GetComponent<AffectChildrenGameObject>().m_alpha == 0)
                {
                    Animator AreaAnim = m_MatchingStatArea.GetComponent<Animator>();
                    AreaAnim.SetTrigger("fadein");
                }
                showMatchingStat(wantToMatchPlayerCount);
            }
            else
            {
                // Fades out only while the area is still visible, mirroring the fade-in check.
                if (m_MatchingStatArea.GetComponent<AffectChildrenGameObject>().m_alpha > 0)
                {
                    Animator AreaAnim = m_MatchingStatArea.GetComponent<Animator>();
                    AreaAnim.SetTrigger("fadeout");
                }
            }
        }
        else
        {
            // Without a title the area is hidden by setting its alpha directly, with no animation.
            m_MatchingStatArea.GetComponent<AffectChildrenGameObject>().m_alpha = 0;
        }

        // Runs on every path, so both count labels end up inactive whichever branch ran.
        m_textWantToMatchPlayerCount.SetActive(false);
        m_textPlayingPlayerCount.SetActive(false);
    }


    protected override void OnSetData(object data)
    {
    }

    /// <summary>
    /// Raises the match-invite event with this item's Data as the payload.
    /// </summary>
    protected void OnGameMatchInviteIdButtonClicked()
    {
        GameUtil.DispatchEvent((int)GameLogic.DataModuleEvent.SHOW_GAME_MATCH_INVITE, Data);
    }


    protected override void OnDestroy()
    {
    }
    


    public void ChangeSize()//针对居中的情况进行缩放
    {
        // A fixed size for the centred layout, replacing whatever size SetCurStyle applied.
        m_ClickBackImg.GetComponent<RectTransform>().sizeDelta = new Vector2(362, 608);
    }

    /// <summary>
    /// Copies the template's size and position onto the background, then moves the info text under
    /// the template and onto the template's first child, so the template needs at least one child.
    /// </summary>
    public void SetCurStyle(RectTransform TempltRectTransform)
    {
        m_ClickBackImg.GetComponent<RectTransform>().sizeDelta = TempltRectTransform.sizeDelta;
        m_ClickBackImg.GetComponentInParent<RectTransform>().position = TempltRectTransform.position;
        // Passing false keeps the text's local values instead of its world position; the next line
        // then sets the world position explicitly.
        m_textObj.transform.SetParent(TempltRectTransform,false);
        m_textObj.transform.position = TempltRectTransform.GetChild(0).transform.position;
    }
}
