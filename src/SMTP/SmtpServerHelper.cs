/*
 * Sends a MailMessage to an SMTP server through System.Net.Mail (UTF-8 subject and body). The
 * user name and password are used when the server asks for a login. SendEmail returns false, and
 * logs the reason, when the sending fails.
 */
using System;
using System.Net;
using System.Text;
using UnityEngine;

namespace SMTP
{
    public class SmtpServerHelper
    {
        public bool SendEmail(string server, int port, string user, string pwd, MailMessage mail)
        {
            try
            {
                using (System.Net.Mail.SmtpClient client = new System.Net.Mail.SmtpClient(server, port))
                using (System.Net.Mail.MailMessage message = new System.Net.Mail.MailMessage(mail.From, mail.To, mail.Subject, mail.Body))
                {
                    message.SubjectEncoding = Encoding.UTF8;
                    message.BodyEncoding = Encoding.UTF8;
                    if (!string.IsNullOrEmpty(user))
                    {
                        client.Credentials = new NetworkCredential(user, pwd);
                    }
                    client.Send(message);
                }
                return true;
            }
            catch (Exception e)
            {
                Debug.LogWarning("SendEmail " + server + ":" + port + " failed: " + e.Message);
                return false;
            }
        }
    }
}
