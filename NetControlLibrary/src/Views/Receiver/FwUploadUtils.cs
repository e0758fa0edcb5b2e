/*
 * Asks a firmware web service for download URLs and downloads files. Each query builds a
 * URLRequest with fixed credentials and a device payload, calls service.URL synchronously and
 * reads the URL from the response body. TestBeta and TestStable send the same fixed payload and
 * show the returned URL in a message box. Downloads use WebClient asynchronously and report
 * completion through FwFileDownloaded.
 */
using System;
using System.ComponentModel;
using System.Net;
using System.Windows;
using WpfFwUploadTest.WebReference;

namespace NetControlLibrary.Views.Receiver
{
	public static class FwUploadUtils
	{
		public static void TestBeta()
		{
            // A new service proxy is created on every call. The URL call below blocks the calling
            // thread until the service answers.
            FirmwareService service = new FirmwareService();
            URLRequest request = new URLRequest()
            {
                URLRequestBODY = new URLRequestBODY()
                {
                    Credentials = new credentials()
                    {
                        login = "<login>",
                        password = "<password>"
                    },
                    Payload = new payload()
                    {
                        ProductName = "TRIUMPH1",
                        Serial = "3W101QKZ0I0I03VZB2PQNQ2V1Z",
                        HardwareID = "121",
                        BoardName = "TRIUMPH",
                        Revision = "3",
                        Branch = branch.Beta,
                        Version = ""
                    }
                }
            };
            // A response without a body throws NullReferenceException before the message box is
            // shown.
            URLResponse response = service.URL(request);
            MessageBox.Show(response.URLResponseBODY.URL);
		}

        public static void TestStable()
        {
            FirmwareService service = new FirmwareService();
            URLRequest request = new URLRequest()
            {
                URLRequestBODY = new URLRequestBODY()
                {
                    Credentials = new credentials()
                    {
                        login = "<login>",
                        password = "<password>"
                    },
                    Payload = new payload()
                    {
                        ProductName = "TRIUMPH1",
                        Serial = "3W101QKZ0I0I03VZB2PQNQ2V1Z",
                        HardwareID = "121",
                        BoardName = "TRIUMPH",
                        Revision = "3",
                        Branch = branch.Beta,
                        Version = ""
                    }
                }
            };
            URLResponse response = service.URL(request);
            MessageBox.Show(response.URLResponseBODY.URL);
        }

        /// <summary>
        /// Always sends Branch.Release. Only the stable flag changes the request, by choosing
        /// VersionType.
        /// </summary>
        public static string GetFirmwareUrl(string productName,
            string serial,
            string hardwareId,
            string boardName,
            string revision, 
            bool release,
            bool stable)
        {
            FirmwareService service = new FirmwareService();
            // When stable is true, version type 0 is sent. When it is false, 1 is sent.
            URLRequest request = new URLRequest()
            {
                URLRequestBODY = new URLRequestBODY()
                {
                    Credentials = new credentials()
                    {
                        login = "<login>",
                        password = "<password>"
                    },
                    Payload = new payload()
                    {
                        ProductName = productName,
                        Serial = serial,
                        HardwareID = hardwareId,
                        BoardName = boardName,
                        Revision = revision,
                        Branch = branch.Release,
                        Version = "",
                        VersionType = (versiontype)(stable ? 0 : 1) // 0 - stable, 1 - allowBeta
                    }
                }
            };
            URLResponse response = service.URL(request);
            // Returns whatever URL the service puts in the body, with no checking.
            return response.URLResponseBODY.URL;
        }

        /// <summary>
        /// Shows the message on every completion, whether the download failed or was cancelled or
        /// not, because e is not inspected.
        /// </summary>
        private static void FwFileDownloaded(object sender, AsyncCompletedEventArgs e)
        {
            MessageBox.Show("FwLoaded");
        }

        public static void DownloadFirmWare(string url, string tempPath)
        {
            // DownloadFileAsync returns right away, so the using block disposes the WebClient as
            // soon as the download has been started, not when it completes.
            using (WebClient webClient = new WebClient())
            {
                webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(FwFileDownloaded);
                // new Uri throws UriFormatException for a malformed url before any download
                // starts.
                webClient.DownloadFileAsync(new Uri(url), tempPath);
            }
        }


        /// <summary>
        /// Downloads a fixed URL to a fixed local path through the same handler.
        /// </summary>
        public static void TestDownload()
        {
            using (WebClient webClient = new WebClient())
            {
                webClient.DownloadFileCompleted += new AsyncCompletedEventHandler(FwFileDownloaded);
                webClient.DownloadFileAsync(
                    new Uri("http://downloads.example/firmware/release/GNSS/3_0_0/duo_g2_3_0_0.map.gz"),
                    @"C:\Temp\duo_g2_3_0_0.map.gz_A");
            }
        }
	}
}
