using System;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Threading;
using BraleTra.ServiceTypes;
using LocalResources.Properties;

namespace BraleTra.Core
{
    /// <summary>
    /// The hub's e-mail notifications, sent through the SMTP server the notification settings
    /// name.
    /// </summary>
    public static class Mailer
    {
        /// <summary>
        /// Mails the system log's record to the recipients while the notifications are enabled and
        /// the record is of their level or above. It goes on a pool thread; a failure is written
        /// to the hub's log file, not to the system log.
        /// </summary>
        public static void Notify(LogRecordType type, LogRecord record)
        {
            var settings = Hub.Instance.NotifGet();
            if (!settings.Enabled || type < settings.NotifLevel)
                return;
            ThreadPool.QueueUserWorkItem(_ =>
                {
                    try
                    {
                        Send(settings, Resources.NotifEvent + " " + record.AuthorName, record.CreateTime + " " + record.Data);
                    }
                    catch (Exception ex)
                    {
                        Log.Write(ex);
                    }
                });
        }

        /// <summary>
        /// Sends one mail from the sender to the recipients the settings name; the server's or
        /// the connection's error is thrown.
        /// </summary>
        public static void Send(NotifSettings settings, string subject, string body)
        {
            using (var message = new MailMessage { From = new MailAddress(settings.SenderEmail), Subject = subject, Body = body })
            using (var client = new SmtpClient(settings.ServAddr, settings.ServPort) { EnableSsl = settings.SslTls })
            {
                foreach (var recipient in new[] { settings.ReceiveEmail1, settings.ReceiveEmail2, settings.ReceiveEmail3, settings.ReceiveEmail4 }
                    .Where(address => !string.IsNullOrEmpty(address)))
                    message.To.Add(recipient);
                if (!string.IsNullOrEmpty(settings.Login))
                    client.Credentials = new NetworkCredential(settings.Login, settings.Password);
                client.Send(message);
            }
        }
    }
}
