using System;
using System.IO;
using System.Net;
using BraleTra.ServiceTypes;
using LocalResources.Properties;

namespace BraleTra.Core.Tasks
{
    /// <summary>
    /// The hub's FTP accounts at work: a file uploaded to a folder of the account's server, and a
    /// check that the server takes the account.
    /// </summary>
    public static class FtpClient
    {
        private static FtpWebRequest Request(FtpAccount account, string path, string method)
        {
            var port = string.IsNullOrEmpty(account.Port) ? string.Empty : ":" + account.Port;
            var request = (FtpWebRequest)WebRequest.Create("ftp://" + account.Address + port + "/" + path.Replace('\\', '/').TrimStart('/'));
            request.Method = method;
            request.Credentials = new NetworkCredential(account.Login, account.Password);
            request.UsePassive = !account.UseActiveMode;
            request.EnableSsl = account.SslTls;
            return request;
        }

        /// <summary>
        /// The server's reply to a listing of its root folder, or the error.
        /// </summary>
        public static string Check(FtpAccount account)
        {
            try
            {
                using (var response = (FtpWebResponse)Request(account, string.Empty, WebRequestMethods.Ftp.ListDirectory).GetResponse())
                    return Resources.SuccessfullyString + " " + response.StatusDescription;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// Uploads the file into the folder, made first where the server has none.
        /// </summary>
        public static void Upload(FtpAccount account, string folder, string file)
        {
            folder = (folder ?? string.Empty).Trim('/', '\\');
            if (folder.Length > 0)
            {
                try
                {
                    Request(account, folder, WebRequestMethods.Ftp.MakeDirectory).GetResponse().Close();
                }
                catch (WebException)
                {
                    // The folder is there already.
                }
            }
            var request = Request(account, folder + "/" + Path.GetFileName(file), WebRequestMethods.Ftp.UploadFile);
            using (var source = File.OpenRead(file))
            using (var target = request.GetRequestStream())
                source.CopyTo(target);
            request.GetResponse().Close();
        }
    }
}
