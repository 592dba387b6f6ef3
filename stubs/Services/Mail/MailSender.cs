// Stands in for the OpenSmtp mail sender that mailed log files to the developers. There is no
// mail server: the mail is only logged, with the names of its attachments.
public class MailSender
{
    public void SendMailByOpenSmtp(string subject, string body, string[] attachments)
    {
        LogUtil.Info("MailSender.SendMailByOpenSmtp. subject = " + subject + " attachments = " + (attachments == null ? "" : string.Join(",", attachments)));
    }
}
