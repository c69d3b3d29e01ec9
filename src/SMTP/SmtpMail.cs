/*
 * Sends a MailMessage through the SMTP host held in one static field shared by all callers, so
 * SmtpServer must be set before Send.
 */
using UnityEngine;

namespace SMTP
{
    public class SmtpMail
    {
        private static string _SmtpServer;
        //设置Smtp邮件服务器
        public SmtpMail()
        {
        }
        public static string SmtpServer
        {
            set { _SmtpServer = value; }
            get { return _SmtpServer; }
        }
        public static bool Send(MailMessage mailMessage, string username, string password)
        {
            SmtpServerHelper smtpServerHelper = new SmtpServerHelper();
            // Port 25 is fixed; Send returns whatever SendEmail reports.
            return ( smtpServerHelper.SendEmail(_SmtpServer, 25, username, password, mailMessage));

        }
    }
}
