// Stand-in for the firmware web service (stubs/FirmwareService) that the receiver toolbar asks for
// the firmware of a receiver (NetControlLibrary FwUploadUtils.GetFirmwareUrl through the SOAP proxy
// WpfFwUploadTest.WebReference.FirmwareService, whose address is the setting
// NetControlLibrary_WebReference_FirmwareService). It is not that service: it knows one account
// and the firmware files of a folder, and serves those files itself.
//
// Start: FirmwareService.exe PORT FOLDER LOGIN PASSWORD
//   PORT      HTTP port on this machine (http://localhost:PORT/).
//   FOLDER    holds a folder per version type, Stable and Latest, with the firmware zip files.
//   LOGIN, PASSWORD  the account the requests must carry.
//
// POST (SOAP, operation URL): a URLRequest in the namespace
// http://xml.dravirix.com/schemas/soap/FirmwareService; the answer is a URLResponse whose
// URLResponseBODY holds CredentialsStatus and RequestStatus (successful or failed) and URL: the
// address here of the last (by name) zip file in FOLDER/<VersionType> whose name starts with the
// request's BoardName, or its ProductName when it names no board; empty when there is none or the
// account is wrong.
// GET /<VersionType>/<file>: that file's bytes.
namespace FirmwareService
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Xml.Linq;

    public static class Program
    {
        private static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace Service = "http://xml.dravirix.com/schemas/soap/FirmwareService";

        public static void Main(string[] args)
        {
            if (args.Length < 4)
            {
                Console.WriteLine("Usage: FirmwareService.exe PORT FOLDER LOGIN PASSWORD");
                return;
            }
            string folder = Path.GetFullPath(args[1]);
            var listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("Firmware service on port " + args[0]);
            while (true)
            {
                HttpListenerContext context = listener.GetContext();
                try
                {
                    if (context.Request.HttpMethod == "POST")
                    {
                        Answer(context, folder, args[2], args[3]);
                    }
                    else
                    {
                        Serve(context, folder);
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    context.Response.StatusCode = 500;
                }
                context.Response.Close();
            }
        }

        private static void Answer(HttpListenerContext context, string folder, string login, string password)
        {
            XDocument request;
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                request = XDocument.Parse(reader.ReadToEnd());
            }
            XElement body = request.Descendants(Service + "URLRequestBODY").Single();
            XElement credentials = body.Element(Service + "Credentials");
            XElement payload = body.Element(Service + "Payload");
            bool allowed = credentials != null && (string)credentials.Element(Service + "login") == login
                           && (string)credentials.Element(Service + "password") == password;
            string url = String.Empty;
            if (allowed && payload != null)
            {
                string type = (string)payload.Element(Service + "VersionType") ?? "Stable";
                string board = (string)payload.Element(Service + "BoardName");
                string name = String.IsNullOrEmpty(board) ? (string)payload.Element(Service + "ProductName") ?? String.Empty : board;
                string directory = Path.Combine(folder, type);
                string file = Directory.Exists(directory)
                                  ? Directory.GetFiles(directory, "*.zip").Select(Path.GetFileName)
                                             .Where(f => name.Length > 0 && f.StartsWith(name, StringComparison.OrdinalIgnoreCase))
                                             .OrderBy(f => f, StringComparer.Ordinal).LastOrDefault()
                                  : null;
                if (file != null)
                {
                    url = "http://" + context.Request.Url.Authority + "/" + type + "/" + file;
                }
            }
            var answer = new XDocument(new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap),
                new XElement(Soap + "Body",
                    new XElement(Service + "URLResponse",
                        new XElement(Service + "URLResponseBODY",
                            new XAttribute("CredentialsStatus", allowed ? "successful" : "failed"),
                            new XAttribute("RequestStatus", url.Length > 0 ? "successful" : "failed"),
                            new XElement(Service + "URL", url))))));
            byte[] bytes = Encoding.UTF8.GetBytes(answer.Declaration + answer.ToString(SaveOptions.DisableFormatting));
            context.Response.ContentType = "text/xml; charset=utf-8";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }

        private static void Serve(HttpListenerContext context, string folder)
        {
            string path = Path.GetFullPath(Path.Combine(folder, Uri.UnescapeDataString(context.Request.Url.AbsolutePath.TrimStart('/'))));
            if (!path.StartsWith(folder, StringComparison.Ordinal) || !File.Exists(path))
            {
                context.Response.StatusCode = 404;
                return;
            }
            byte[] bytes = File.ReadAllBytes(path);
            context.Response.ContentType = "application/zip";
            context.Response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
