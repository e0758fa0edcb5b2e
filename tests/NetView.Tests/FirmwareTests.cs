using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using NetControlLibrary.Views.Receiver;
using Xunit;

namespace NetView.Tests
{
    /// <summary>
    /// The receiver toolbar's firmware from the web: FwUploadUtils asks the firmware web service
    /// (its stand-in, where the tests' App.config points the proxy) for the firmware of the
    /// receiver and gets the address it downloads it from.
    /// </summary>
    public class FirmwareTests
    {
        /// <summary>
        /// Asks the service through FwUploadUtils in an application domain of its own: under Mono
        /// the first SOAP call puts System.Web's configuration in place of the application's, so
        /// that the hub's and the clients' WCF settings would be gone for the other tests.
        /// </summary>
        public class Asker : MarshalByRefObject
        {
            /// <summary>
            /// Mono's settings provider reads application settings from the config of the entry
            /// assembly, which a test run has none of: the address that .NET takes from the
            /// tests' App.config is put into the settings here.
            /// </summary>
            public Asker()
            {
                const string Name = "NetControlLibrary_WebReference_FirmwareService";
                var section = (ClientSettingsSection)ConfigurationManager.GetSection("applicationSettings/NetControlLibrary.Properties.Settings");
                var settings = (ApplicationSettingsBase)typeof(NetControlLibrary.Config).Assembly.GetType("NetControlLibrary.Properties.Settings")
                                                                                         .GetProperty("Default").GetValue(null, null);
                settings[Name] = section.Settings.Get(Name).Value.ValueXml.InnerText;
            }

            public string FirmwareUrl(string model, bool release, bool stable)
            {
                return FwUploadUtils.GetFirmwareUrl(model, "SN0042", "RC0042", null, null, release, stable);
            }
        }

        [Fact]
        public void TheServiceGivesTheStableOrTheLatestFirmwareOfTheReceiver_WhichDownloadsWhole()
        {
            var folder = Path.Combine(Path.GetTempPath(), "firmware" + Guid.NewGuid());
            var files = new[] { "Stable/TRX_4.0.zip", "Stable/TRX_4.2.zip", "Latest/TRX_5.1.zip", "Latest/OTHER_6.0.zip" };
            foreach (var file in files)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(folder, file)));
                File.WriteAllText(Path.Combine(folder, file), file);
            }
            var exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FirmwareService.exe");
            var args = string.Format("48617 \"{0}\" \"<login>\" \"<password>\"", folder);
            var mono = Type.GetType("Mono.Runtime") != null;
            var service = Process.Start(new ProcessStartInfo(mono ? "mono" : exe, mono ? "\"" + exe + "\" " + args : args) { UseShellExecute = false });
            try
            {
                HubFixture.Until(() =>
                    {
                        try
                        {
                            using (new TcpClient("127.0.0.1", 48617)) return true;
                        }
                        catch (SocketException)
                        {
                            return false;
                        }
                    });

                string stable, latest, none;
                var domain = AppDomain.CreateDomain("firmware", null, AppDomain.CurrentDomain.SetupInformation);
                try
                {
                    var asker = (Asker)domain.CreateInstanceAndUnwrap(typeof(Asker).Assembly.FullName, typeof(Asker).FullName);
                    stable = asker.FirmwareUrl("TRX", true, true);
                    latest = asker.FirmwareUrl("TRX", false, false);
                    none = asker.FirmwareUrl("NONE", true, true);
                }
                finally
                {
                    AppDomain.Unload(domain);
                }
                Assert.Equal("http://localhost:48617/Stable/TRX_4.2.zip", stable);
                Assert.Equal("http://localhost:48617/Latest/TRX_5.1.zip", latest);
                Assert.Equal(string.Empty, none);

                using (var client = new WebClient())
                    Assert.Equal(File.ReadAllBytes(Path.Combine(folder, files[2])), client.DownloadData(latest));
            }
            finally
            {
                service.Kill();
            }
        }
    }
}
