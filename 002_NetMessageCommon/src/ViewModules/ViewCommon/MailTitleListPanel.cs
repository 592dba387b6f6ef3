/*
 * Shows one mail row. OnRefresh writes Data, taken as a string, into the subject text.
 * setIsNewMail alone shows or hides the new-mail mark, which OnRefresh never touches. Both
 * children come from the name map given to OnCreate.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace ViewModules.ViewCommon
{
    /// <summary>
    /// 邮件列表中的一行：邮件标题，未读时显示新邮件标记。Data 是标题字符串，点击整行回调邮件的 MailIndex。
    /// </summary>
    public class MailTitleListPanel : RepeatViewItem
    {
        GameObject m_Subject;
        GameObject m_NewMailFlag;

        protected override void OnCreate(Dictionary<string, GameObject> allGameObjects)
        {
            m_Subject = allGameObjects["PG_Subject"];
            m_NewMailFlag = allGameObjects["PG_NewMailFlag"];
        }

        protected override void OnRefresh()
        {
            m_Subject.GetComponent<Text>().text = Data as string;
        }

        public void setIsNewMail(bool isNewMail)
        {
            m_NewMailFlag.SetActive(isNewMail);
        }

        protected override void OnSetData(object data)
        {
        }

        protected override void OnDestroy()
        {
        }
    }
}
