/*
 * Shows the options installed on one receiver and installs new option sets on it. Loading and
 * uploading run on thread-pool workers and marshal every UI or status change back through the
 * Dispatcher. The list is read by sending a raw print request to the receiver and parsing the
 * reply with a regular expression. New options come either from a web service or from a local
 * file, which may be an XML envelope checked by SHA-1 hash or a plain list of lines. Both sources
 * end in UploadOptions, which sends the set commands in batches, reports the result and can then
 * clear NVRAM.
 */
#region

using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Xml;
using System.Xml.Linq;
using AuxControls;
using BraleTra;
using BraleTra.ServiceTypes;
using LocalResources.Properties;
using NetClient;
using BraleTraException=BraleTra.ServiceTypes.BraleTraException;
using UserControl=System.Windows.Controls.UserControl;

#endregion

namespace NetControlLibrary.Views
{
    /// <summary>
    ///   Interaction logic for ViewReceiverOptions.xaml
    /// </summary>
    public partial class ViewReceiverOptions : UserControl
    {
        /// <summary>
        /// Connection context shared by all handlers: the client used to reach the receiver and the
        /// receiver's info, whose current action, code and message act as this view's status line.
        /// </summary>
        public NavigateParams Nav;
        /// <summary>
        /// Set while an upload runs so that a second click on either upload button returns at once
        /// instead of starting a parallel upload.
        /// </summary>
        private Boolean _updating;
        /// <summary>
        /// Column and direction of the last sort, kept so that a second click on the same header
        /// flips the order.
        /// </summary>
        private string _lastSortColumn = string.Empty;
        private ListSortDirection _lastDirection;

        /// <summary>
        /// Nav is stored before InitializeComponent, so it is already set when the Loaded handler
        /// reads it.
        /// </summary>
        public ViewReceiverOptions(NavigateParams nav)
        {
            Nav = nav;
            InitializeComponent();
        }

        /// <summary>
        /// Starts the background load of the option list, then disables both upload buttons for the
        /// four listed receiver models, so on those models options can only be viewed and
        /// refreshed.
        /// </summary>
        private void UserControlLoaded(Object sender, RoutedEventArgs e)
        {
            LoadParams();

            if (Nav.ReceiverInfo.StaticInfo.IsModel(GnssModel.SC600)
                || Nav.ReceiverInfo.StaticInfo.IsModel(GnssModel.SC800)
                || Nav.ReceiverInfo.StaticInfo.IsModel(GnssModel.MARLIN)
                || Nav.ReceiverInfo.StaticInfo.IsModel(GnssModel.SKIF)
                )
            {
                UploadWeb.IsEnabled = false;
                UploadFile.IsEnabled = false;
            }
        }

        /// <summary>
        /// Clears the status, then fetches the options on a pool thread so the UI stays responsive.
        /// The finished list becomes the DataContext of List on the UI thread through a blocking
        /// Invoke. Any failure, including a receiver or parse error, is shown as an error status
        /// instead.
        /// </summary>
        private void LoadParams()
        {
            StatusClear();
            ThreadPool.QueueUserWorkItem(delegate
                                             {
                                                 try
                                                 {
                                                     List<OptInfo> options = LoadOptions(Nav.Client,
                                                                                         Nav.ReceiverInfo.Uuid);
                                                     Dispatcher.Invoke(new Action(delegate
                                                                                      {
                                                                                          List.DataContext = options;
                                                                                          StatusClear();
                                                                                      }));
                                                 }
                                                 catch (Exception ex)
                                                 {
                                                     StatusError(ex.Message);
                                                 }
                                             }
                );
        }

        /// <summary>
        /// Builds a one-element packet holding a single raw print command that asks for all
        /// options, allows the receiver 30000 ms to answer, and hands the packet to SendParamPack
        /// for sending and parsing.
        /// </summary>
        private static List<OptInfo> LoadOptions(Client client, UUID receiverUuid)
        {
            var packet = new ClientDataPacket();
            packet.PackId = UUID.Random();
            packet.Elements = new List<ClientPackElement>();
            packet.Timeout = 30000;
            packet.Elements.Add(new ClientPackElement
                                   {
                                       Service = PackElementService.raw,
                                       inputValue = "print,/par/opts:on\r\n",
                                       isList = true
                                   });

            return SendParamPack(packet, client, receiverUuid);
        }

        /// <summary>
        /// Returns a plain-text table of the options for use outside this control. Each row is
        /// padded to fixed widths (left-aligned columns of 40, 4, 5, 10 and 10 characters), so long
        /// values push later columns to the right. Aggregate appends one formatted row per option
        /// to the header text.
        /// </summary>
        public static string ReportOptions(Client client, UUID receiverUuid)
        {
            List<OptInfo> options = LoadOptions(client, receiverUuid);
            string description = "";
            description += "\r\n -- Options information " + "\r\n";
            description += String.Format("{0,-40} {1,-4} {2,-5} {3,-10} {4,-10}\r\n",
                                         "Option", "Curr", "Purch", "Leased", "Date");
            return
                options.Aggregate(description, (current, info) =>
                                               current + String.Format("{0,-40} {1,-4} {2,-5} {3,-10} {4,-10}\r\n",
                                                                       info.Option, info.CurrentRaw,
                                                                       info.PurchasedRaw, info.LeasedRaw, info.Date));
        }

        /// <summary>
        /// Sends the packet and turns a single-element reply into OptInfo rows. A null client, or a
        /// reply with any other element count, gives an empty list rather than an error.
        /// </summary>
        private static List<OptInfo> SendParamPack(ClientDataPacket packet, Client client, UUID receiverUuid)
        {
            if (client != null)
            {
                ClientDataPacket res = client.ReceiverSendPack(receiverUuid, packet);
                if (res.Elements.Count == 1)
                {
                    ClientPackElement element = res.Elements[0];
                    // A receiver-side error carries its text in OutRaw, which becomes the
                    // exception message shown by the caller.
                    if (element.ErrCode == PackElementErrCode.receiver)
                    {
                        throw new Exception(LocalResources.Properties.Resources.ReceiverString + " " + element.OutRaw);
                    }
                    if (element.ErrCode == PackElementErrCode.system)
                    {
                        throw new Exception();
                    }
                    if (element.OutValue == null)
                    {
                        throw new Exception(LocalResources.Properties.Resources.SystemString + element.ErrData);
                    }
                    string outValue = element.OutValue;
                    // Each option appears as name={cur=...,purchased=...,leased=...,date=...}; the
                    // lazy groups stop at the first following delimiter, so every match consumes
                    // exactly one brace block, and NextMatch continues after it.
                    var regex = new Regex(@"(.+?)={cur=(.+?),purchased=(.+?),leased=(.+?),date=(.+?)}");
                    Match match = regex.Match(outValue);
                    var options = new List<OptInfo>();
                    for (; match.Success; match = match.NextMatch())
                    {
                        // The group index is advanced by each i++ in argument order, so the
                        // constructor gets groups 1 to 4 and i is left at 5, the date group.
                        int i = 1;
                        var info = new OptInfo(match.Groups[i++].Value.Trim(),
                                               match.Groups[i++].Value.Trim(),
                                               match.Groups[i++].Value.Trim(),
                                               match.Groups[i++].Value.Trim());
                        try
                        {
                            string data = match.Groups[i].Value;
                            // The date is read as ddMMyy; a shorter value is treated as having
                            // lost the leading zero of a one-digit day, so five characters become
                            // six before parsing.
                            if (data.Length < 6)
                            {
                                data = string.Format(CultureInfo.CurrentCulture, "{0}{1}", "0", data);
                            }
                            DateTime date = DateTime.ParseExact(data, "ddMMyy", CultureInfo.InvariantCulture);
                            info.Date = date.Date.ToString("d");
                        }
                        catch (Exception)
                        {
                            info.Date = "---";
                        }
                        // Options whose Description is empty are left out of the list.
                        if (!String.IsNullOrEmpty(info.Description))
                        {
                            options.Add(info);
                        }
                    }
                    return options;
                }
            }
            return new List<OptInfo>();
        }

        /// <summary>
        /// Posted with BeginInvoke so it can be called from worker threads; it sets both the error
        /// code and the message, while Status changes only the message.
        /// </summary>
        private void StatusError(string data)
        {
            Dispatcher.BeginInvoke(new Action(() =>
                                                  {
                                                      Nav.ReceiverInfo.CurrentActionCode = EventCode.Error;
                                                      Nav.ReceiverInfo.CurrentActionMessage = data;
                                                  }
                                       ));
        }

        private void Status(string data)
        {
            Dispatcher.BeginInvoke(new Action(() => { Nav.ReceiverInfo.CurrentActionMessage = data; }));
        }

        /// <summary>
        /// Hides the firmware hint and resets the receiver's current action. Because it is queued
        /// with BeginInvoke, a status set synchronously right after a call may still be overwritten
        /// when the queued clear runs.
        /// </summary>
        private void StatusClear()
        {
            Dispatcher.BeginInvoke(new Action(() =>
                                                  {
                                                      SetFirmwareSureVisibility(false);
                                                      Nav.ReceiverInfo.ClearCurrentAction();
                                                  }));
        }

        /// <summary>
        /// Web route: asks the options service for the latest option file of this receiver,
        /// identified by its ID and serial number, confirms with the user, then downloads the file
        /// and uploads its entries.
        /// </summary>
        private void UploadWebClick(object sender, RoutedEventArgs e)
        {
            StatusClear();
            ThreadPool.QueueUserWorkItem(delegate
                                             {
                                                 // The busy check runs on the worker, so a click
                                                 // during an upload still clears the status before
                                                 // returning.
                                                 if (_updating)
                                                 {
                                                     return;
                                                 }
                                                 _updating = true;
                                                 try
                                                 {
                                                     // Plain HTTP binding with no security; replies
                                                     // larger than 120000 bytes are rejected by WCF and
                                                     // end up in the catch below as an error status.
                                                     var binding = new BasicHttpBinding(BasicHttpSecurityMode.None);
                                                     binding.MaxReceivedMessageSize = 120000;
                                                     var serviceClient = new OAFServiceInterfaceClient(binding,
                                                                                                       new
                                                                                                           EndpointAddress
                                                                                                           (
                                                                                                           Properties.Settings.Default.NetControlLibrary_OptionsService));
                                                     Status(LocalResources.Properties.Resources.ConnectingToServerString); 
                                                     var oafService = new OAFService()
                                                                          {
                                                                              machineid =
                                                                                  Nav.ReceiverInfo.StaticInfo.RcSettings.
                                                                                  ID
                                                                              ,
                                                                              serialnumber =
                                                                                  Nav.ReceiverInfo.StaticInfo.RcSettings.
                                                                                  Serial
                                                                          };
                                                     LatestOAFResponse resp = serviceClient.LatestOAF(new LatestOAF
                                                                                                          {
                                                                                                              LatestOAFRequest
                                                                                                                  = new
                                                                                                                        LatestOAFRequest
                                                                                                                        {
                                                                                                                            OAFService
                                                                                                                                =
                                                                                                                                oafService
                                                                                                                        }
                                                                                                          }
                                                                          );
                                                     // An OAFReady value of 0 is the only case that leads
                                                     // to the download; any other value reports that no
                                                     // options are available.
                                                     if (resp.LatestOAFResponseBODY.OAFReady == 0)
                                                     {
                                                         StatusClear();
                                                         MessageBoxResult res = MessageBoxResult.None;
                                                         // The confirmation box must be shown on the UI
                                                         // thread; Invoke blocks this worker until the user
                                                         // answers, so res is set before it is tested.
                                                         Dispatcher.Invoke(new Action(delegate
                                                                                          {
                                                                                              res = UIUtilities.
                                                                                                  ShowConfirmationMessageBox
                                                                                                  (
                                                                                                  LocalResources.Properties.Resources.
                                                                                                      UpdateOptionsFromServerString
                                                                                                  ,
                                                                                                  LocalResources.Properties.Resources.
                                                                                                      OptionUploadingString
                                                                                                  );
                                                                                          }));
                                                         if (res == MessageBoxResult.Yes)
                                                         {
                                                             DownloadLatestOAFResponse downloadResp =
                                                                 serviceClient.DownloadLatestOAF(new DownloadLatestOAF
                                                                                                     {
                                                                                                         DownloadLatestOAFRequest
                                                                                                             = new
                                                                                                                   DownloadLatestOAFRequest
                                                                                                                   {
                                                                                                                       OAFService
                                                                                                                           =
                                                                                                                           oafService
                                                                                                                   }
                                                                                                     });
                                                             option[] options =
                                                                 downloadResp.DownloadLatestOAFResponseBODY.OAFFile.
                                                                     root.options;
                                                             // Each downloaded entry's data string is passed on
                                                             // as one option line, in the same form
                                                             // UploadOptions1 expects from a file line.
                                                             List<string> list =
                                                                 options.Select(o => o.data).ToList();
                                                             UploadOptions(list);
                                                         }
                                                     }
                                                     else
                                                     {
                                                         StatusError(LocalResources.Properties.Resources.NoOptionsAvailableString);
                                                     }
                                                 }
                                                 catch (Exception ex)
                                                 {
                                                     StatusError(ex.Message);
                                                 }
                                                 finally
                                                 {
                                                     // Cleared in finally so that a failed request or a
                                                     // declined prompt still allows later uploads.
                                                     _updating = false;
                                                 }
                                             }
                );
        }

        /// <summary>
        /// File route, run on the UI thread: picks a file (defaulting to the receiver ID with a jpo
        /// extension), checks its name, remembers its folder and passes the upload to a worker.
        /// </summary>
        private void UploadOptionsClick(object sender, RoutedEventArgs e)
        {
            StatusClear();
            string optFile = UIUtilities.OpenFile(Config.Instance.LastPathLoadedOptions,
                                                  LocalResources.Properties.Resources.FilterOptionsFileString, LocalResources.Properties.Resources.OpenOptionsFileString,
                                                  Path.ChangeExtension(Nav.ReceiverInfo.StaticInfo.RcSettings.ID,
                                                                       "jpo"));
            if (string.IsNullOrEmpty(optFile))
            {
                return;
            }
            // A file whose name differs from the receiver ID, ignoring case, needs explicit
            // confirmation; answering No cancels. A matching name skips the prompt.
            if (
                !String.Equals(Path.GetFileNameWithoutExtension(optFile), Nav.ReceiverInfo.StaticInfo.RcSettings.ID,
                               StringComparison.CurrentCultureIgnoreCase) &&
                UIUtilities.ShowConfirmationMessageBox(LocalResources.Properties.Resources.OptionsLoadConfirmation) == MessageBoxResult.No
                )
            {
                return;
            }
            // The folder is saved only after the checks pass, so the next open dialog starts where
            // the last accepted file was.
            Config.Instance.LastPathLoadedOptions = Path.GetDirectoryName(optFile);

            ThreadPool.QueueUserWorkItem(delegate { UploadOptionsFile(optFile); });
        }

        /// <summary>
        /// Runs on a pool thread. Reading, parsing and uploading all report failures as an error
        /// status, and the busy flag is always reset.
        /// </summary>
        private void UploadOptionsFile(string optFile)
        {
            if (_updating)
            {
                return;
            }
            _updating = true;
            try
            {
                string options = ParseOaf(optFile, Nav.ReceiverInfo.StaticInfo.RcSettings.ID);
                List<string> list = OptionsToList(options);
                UploadOptions(list);
            }
            catch (Exception ex)
            {
                StatusError(ex.Message);
            }
            finally
            {
                _updating = false;
            }
        }

        /// <summary>
        /// Returns the option text held in the file. For the XML form the root must contain exactly
        /// one oaf element and one hash element, and an id element if present must match the
        /// receiver. A file that cannot be parsed this way is returned whole as raw text.
        /// </summary>
        private static string ParseOaf(string oafFile, string id)
        {
            string res;
            using (var fs = new FileStream(oafFile, FileMode.Open, FileAccess.Read))
            {
                using (var sr = new StreamReader(fs))
                {
                    try
                    {
                        XDocument doc;
                        // DTD processing is prohibited and no resolver is set, so the reader never
                        // loads external entities or documents while parsing the file.
                        var settings = new XmlReaderSettings
                                           {
                                               DtdProcessing = DtdProcessing.Prohibit,
                                               XmlResolver = null,
                                               IgnoreWhitespace = true
                                           };
                        using (XmlReader xr = XmlReader.Create(sr, settings))
                        {
                            doc = XDocument.Load(xr);
                        }
                        // The first top-level node is taken as the root; its direct children named
                        // id, oaf and hash are the only ones read.
                        var container = doc.Nodes().ToList()[0] as XContainer;
                        List<XElement> idList = container.Elements().Where(c => c.Name == "id").ToList();
                        // The ID check is applied only when exactly one id element exists; a
                        // missing or repeated id is not checked, and an id starting with
                        // "Universal" is accepted for any receiver.
                        if (idList.Count == 1 && !string.Equals(idList[0].Value, id, StringComparison.CurrentCultureIgnoreCase) &&
                            !idList[0].Value.StartsWith("Universal"))
                        {
                            throw new BraleTraException(LocalResources.Properties.Resources.InconsistentIdString);
                        }
                        List<XElement> oafElelements = container.Elements().Where(c => c.Name == "oaf").ToList();
                        if (oafElelements.Count() != 1)
                        {
                            throw new BraleTraException(LocalResources.Properties.Resources.InconsistentIdString);
                        }
                        string oaf = oafElelements.ToList()[0].Value;
                        List<XElement> hashList = container.Elements().Where(c => c.Name == "hash").ToList();
                        if (hashList.Count() != 1)
                        {
                            throw new BraleTraException(LocalResources.Properties.Resources.UnsupportedFormatString);
                        }
                        string hash = hashList[0].Value;
                        // The SHA-1 of the oaf text, as UTF-8 bytes, must equal the stored hash;
                        // both are upper-cased so hex case in the file does not matter.
                        string calculated = CalculateSHA1(oaf, Encoding.UTF8);
                        if (hash.ToUpper() != calculated.ToUpper())
                        {
                            throw new BraleTraException(LocalResources.Properties.Resources.WrongCheckSumString);
                        }
                        res = oaf;
                    }
                    catch (BraleTraException)
                    {
                        throw;
                    }
                    catch (Exception)
                    {
                        sr.BaseStream.Seek(0, SeekOrigin.Begin);
                        sr.DiscardBufferedData();
                        res = sr.ReadToEnd();
                    }
                }
            }
            return res;
        }

        /// <summary>
        /// Splits the text into lines and drops empty ones. Peek returns -1 at end of text, which
        /// ends the loop.
        /// </summary>
        private static List<string> OptionsToList(string options)
        {
            var sr = new StringReader(options);
            var res = new List<string>();
            while (sr.Peek() > 0)
            {
                string line = sr.ReadLine();
                if (!string.IsNullOrEmpty(line))
                {
                    res.Add(line);
                }
            }
            return res;
        }

        /// <summary>
        /// Both action setters use the blocking Invoke, so the receiver shows the new action before
        /// the worker goes on to send commands.
        /// </summary>
        private void SetUploadingAction()
        {
            Dispatcher.Invoke(new Action(() => { Nav.ReceiverInfo.CurrentAction = ReceiverAction.RA_LOADOPTIONS; }));
        }

        private void SetClearNvRamActiom()
        {
            Dispatcher.Invoke(new Action(() => { Nav.ReceiverInfo.CurrentAction = ReceiverAction.RA_CLEARNVRAM; }));
        }

        /// <summary>
        /// Sends the option lines in batches of Config.Instance.OptionsCount, then reports how many
        /// were sent and which failed. Firmware that fails CheckFw, or a receiver for which
        /// CheckBlt returns true, gets one option per packet.
        /// </summary>
        private void UploadOptions(List<string> list)
        {
            try
            {
                SetUploadingAction();
                int count = Config.Instance.OptionsCount;
                if (!CheckFw(Nav.ReceiverInfo.StaticInfo.RcSettings.FWVersion) ||
                    Nav.ReceiverInfo.CheckBlt())
                {
                    count = 1;
                }
                var errors = new List<string>();
                int loaded = 0;
                if (list.Count <= count)
                {
                    loaded = UploadOptions1(list, errors);
                }
                else
                {
                    for (int i = 0; i < list.Count; i += count)
                    {
                        loaded += UploadOptions1(list.Skip(i).Take(count).ToList(), errors);
                    }
                }
                // loaded adds up the reply elements of every packet, failed ones included, so zero
                // means nothing was sent or answered; this is reported as an unsupported format.
                if (loaded == 0)
                {
                    StatusError(LocalResources.Properties.Resources.UnsupportedFormatString);
                    return;
                }
                string message = string.Format(CultureInfo.CurrentCulture, "{0} - {1}", loaded,
                                               LocalResources.Properties.Resources.OptinsLoadedString);
                // When some options failed, the message lists their labels instead of the count
                // and the firmware hint is shown.
                if (errors.Count > 0)
                {
                    message = string.Format(CultureInfo.CurrentCulture, "{0}: {1}", LocalResources.Properties.Resources.NotLoadedString,
                                            string.Join(", ", errors.ToArray()));
                    SetFirmwareSureText(LocalResources.Properties.Resources.FirmwareVersionString);
                }
                Nav.ReceiverInfo.CurrentActionCode = EventCode.Info;
                Status(message);
                // Always called with the full line count, so the error ratio it computes includes
                // lines that were rejected before sending.
                ResetAfterUploading(list.Count, errors.Count);
            }
            catch (Exception ex)
            {
                StatusError(ex.Message);
            }
        }

        /// <summary>
        /// Returns true only for firmware 3.4 or later. The pattern takes a single digit before and
        /// after the first dot and needs one more character after the minor digit: "3.4.0" passes,
        /// "3.3.9" fails, "4.0.1" passes, and a bare "3.4" does not match and fails.
        /// </summary>
        private static bool CheckFw(string fwVersion)
        {
            var regex = new Regex(@"(\d)\.(\d).");
            Match match = regex.Match(fwVersion);
            if (!match.Success || match.Groups.Count < 3)
            {
                return false;
            }
            int result;
            if (!Int32.TryParse(match.Groups[1].Value, out result) || result < 3)
            {
                return false;
            }
            if (result > 3)
            {
                return true;
            }
            return Int32.TryParse(match.Groups[2].Value, out result) && result >= 4;
        }

        /// <summary>
        /// Asks whether to clear NVRAM after an upload. The wording depends on the failure ratio: 2
        /// errors out of 10 (0.2) counts as success, 3 out of 10 as failure.
        /// </summary>
        private void ResetAfterUploading(int optionsCount, int errorCounts)
        {
            try
            {
                // This runs on a worker thread, so its UI culture is set to the configured locale
                // before any resource string is read.
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(BraleTra.Config.Instance.CurrentLocale);
                string question;
                if (((double) errorCounts/optionsCount) > 0.2)
                {
                    question = LocalResources.Properties.Resources.ActionOptionsError + "\r\n";
                }
                else
                {
                    question = LocalResources.Properties.Resources.ActionOptionsSuccess + "\r\n";
                }
                question += LocalResources.Properties.Resources.ActionOptionsClearNvString;
                string caption = LocalResources.Properties.Resources.ActionOptionsComplete;
                MessageBoxResult res = MessageBoxResult.None;
                Dispatcher.Invoke(new Action(delegate { res = MessageBox.Show(question, caption, MessageBoxButton.YesNo, MessageBoxImage.Exclamation); }));
                if (res == MessageBoxResult.Yes)
                {
                    // The clear runs on another pool thread; on success the hint asks the user to
                    // refresh after the receiver reconnects, and on failure the clear action
                    // itself is marked with the error.
                    SetClearNvRamActiom();
                    ThreadPool.QueueUserWorkItem(delegate
                                                     {
                                                         try
                                                         {
                                                             ClientUtilities.ClearNVRamReceiver(Nav.Client, Nav.ReceiverInfo.Uuid);
                                                             SetFirmwareSureText(
                                                                 LocalResources.Properties.Resources.RefreshAfterReconnectionString);
                                                         }
                                                         catch (Exception ex)
                                                         {
                                                             StatusError(ex.Message);
                                                             Dispatcher.Invoke(new Action(() => Nav.ReceiverInfo.SetCurrentAction(ReceiverAction.RA_CLEARNVRAM,
                                                                                                         EventCode.Error,
                                                                                                         ex.Message)));
                                                         }
                                                     });
                }
                else
                {
                    StatusClear();
                }
            }
            catch (Exception ex)
            {
                StatusError(ex.Message);
            }
        }

        /// <summary>
        /// Sends one packet holding a raw set command per valid line and returns the number of
        /// elements in the reply. Failed elements add their labels to errors, each label only once
        /// across all batches.
        /// </summary>
        private int UploadOptions1(ICollection<string> list, List<string> errors)
        {
            var packet = new ClientDataPacket();
            packet.PackId = UUID.Random();
            packet.Elements = new List<ClientPackElement>();
            foreach (string option in list)
            {
                // A valid line has a label between percent signs followed by a set,codedopt
                // command: "%ABC%set,codedopt,xyz" sends "set,codedopt,xyz" with the label "ABC",
                // which the reply keeps in userComment and which is used in error messages.
                var regex = new Regex(@"%(\w*)%(set,codedopt,.+)");
                Match match = regex.Match(option);
                if (match.Success)
                {
                    packet.Elements.Add(new ClientPackElement
                                            {
                                                Service = PackElementService.raw,
                                                inputValue = match.Groups[2].Value,
                                                userComment = match.Groups[1].Value
                                            });
                }
                else
                {
                    // A line that does not match is only reported and left out of the packet; the
                    // status message may be replaced by later ones.
                    StatusError(option + " - " + LocalResources.Properties.Resources.UnsupportedFormatString);
                }
            }
            ClientDataPacket res = Nav.Client.ReceiverSendPack(Nav.ReceiverInfo.Uuid, packet);
            // The reply must have one element per command sent, or the whole upload stops with a
            // sending error.
            if (res.Elements.Count == packet.Elements.Count)
            {
                IEnumerable<ClientPackElement> error =
                    res.Elements.Where(element => element.ErrCode != PackElementErrCode.none);
                foreach (ClientPackElement element in error)
                {
                    if (!errors.Contains(element.userComment))
                    {
                        errors.Add(element.userComment);
                    }
                }
            }
            else
            {
                throw new Exception(LocalResources.Properties.Resources.SendingErrorString);
            }
            return res.Elements.Count;
        }

        /// <summary>
        /// Must be called on the UI thread; the hint is hidden rather than collapsed, so the layout
        /// does not move when it appears.
        /// </summary>
        private void SetFirmwareSureVisibility(bool visible)
        {
            FirmwareSure.Visibility = visible ? Visibility.Visible : Visibility.Hidden;
        }

        private void SetFirmwareSureText(string firmwareVersionString)
        {
            // Queued on the UI thread, where the culture is also set before the text and
            // visibility change.
            Dispatcher.BeginInvoke(new Action(() =>
                                                  {
                                                      Thread.CurrentThread.CurrentUICulture =
                                                          new CultureInfo(BraleTra.Config.Instance.CurrentLocale);
                                                      FirmwareSure.Text = firmwareVersionString;
                                                      SetFirmwareSureVisibility(true);
                                                  }));
        }


        /// <summary>
        /// Encodes the text with the given encoding, hashes it with SHA-1 and returns 40 uppercase
        /// hex digits, since BitConverter output is uppercase and its dashes are removed.
        /// </summary>
        public static string CalculateSHA1(string text, Encoding enc)
        {
            byte[] buffer = enc.GetBytes(text);
            var cryptoTransformSHA1 = new SHA1CryptoServiceProvider();
            string hash = BitConverter.ToString(cryptoTransformSHA1.ComputeHash(buffer)).Replace("-", "");
            return hash;
        }

        /// <summary>
        /// Reloads the option list from the receiver.
        /// </summary>
        private void RefreshClick(object sender, RoutedEventArgs e)
        {
            LoadParams();
        }

        /// <summary>
        /// Sorts the list by the property named in the header's Tag. A second click on the same
        /// column while it is ascending makes it descending; any other click sorts ascending.
        /// </summary>
        private void GridViewColumnHeaderClick(object sender, RoutedEventArgs e)
        {
            var headerClicked = sender as GridViewColumnHeader;
            if (headerClicked == null)
            {
                return;
            }
            var sortColumn = headerClicked.Tag as string;
            ListSortDirection direction = ListSortDirection.Ascending;
            if (_lastSortColumn == sortColumn && _lastDirection == ListSortDirection.Ascending)
            {
                direction = ListSortDirection.Descending;
            }
            SortByColumn(sortColumn, direction);
        }

        /// <summary>
        /// A header without a Tag is ignored. Sorting works on the default collection view of
        /// List.ItemsSource; earlier sort descriptions are removed first so only one column
        /// applies.
        /// </summary>
        private void SortByColumn(string sortColumn, ListSortDirection direction)
        {
            if (string.IsNullOrEmpty(sortColumn))
            {
                return;
            }
            ICollectionView dataView = CollectionViewSource.GetDefaultView(List.ItemsSource);
            dataView.SortDescriptions.Clear();
            var sd = new SortDescription(sortColumn, direction);
            dataView.SortDescriptions.Add(sd);
            _lastSortColumn = sortColumn;
            _lastDirection = direction;
            dataView.Refresh();
        }
    }
}
