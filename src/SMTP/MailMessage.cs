/*
 * A mail for SmtpMail.Send: sender, recipients (comma-separated), subject and plain-text body.
 */
namespace SMTP
{
    public class MailMessage
    {
        public string From;
        public string To;
        public string Subject;
        public string Body;
    }
}
