/*
 * A quick chat list entry that shows one text label and a highlight image. The highlight is hidden
 * as soon as the entry is created, and within this class only showClickBackImg turns it on again.
 * No method here hides it afterwards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using ViewModules.ViewCommon;
using NetMessageCommon;
using GameLogic;


class RepeatTextForQuickChat : RepeatViewItem
{
    Text m_textButton;
    GameObject m_ClickBackImg;
    public RepeatTextForQuickChat()
    {

    }

    protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
    {
        GameObject text = allGameObjects["PG_Text"];
        m_textButton = text.GetComponent<Text>();
        m_ClickBackImg = allGameObjects["PG_Clicked_BackImg"];
        // Hidden at creation so that a fresh entry starts without the highlight.
        m_ClickBackImg.SetActive(false);
    }

    public void SetName(string name)
    {
        m_textButton.text = name;
    }

    public void showClickBackImg()
    {
        m_ClickBackImg.SetActive(true);
    }

    protected override void OnRefresh()
    {

    }

    protected override void OnSetData(object data)
    {

    }

    protected override void OnDestroy()
    {

    }

}
