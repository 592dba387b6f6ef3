/// <summary>
/// 邮件界面当前显示的内容：邮件列表、邮件内容、回复、写新邮件。
/// </summary>
public enum MailPanelShowMode
{
    TITLE_LIST,
    CONTENT,
    REPLY,
    NEWMAIL,
}
