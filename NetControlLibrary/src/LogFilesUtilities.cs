/*
 * Builds text commands for a receiver's two log files, a and b, and sends them as packets through
 * IReceiverClient.ReceiverSendPack, each packet with a fresh random id. Methods that act on the
 * receiver send the packet and pass each reply element to RaiseError, which throws on the first
 * receiver or system error. Other methods only return packets or element lists for callers to
 * send. Queries for periods and elevation masks tag each element with "a" or "b" in userComment,
 * so replies map back to their file. Starting a file appends antenna free-event commands when
 * Config.Instance.AntennaFreeEvents is set, after first loading the site configuration from the
 * client.
 */
namespace NetControlLibrary
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using BraleTra.ServiceTypes;

    public static class LogFilesUtilities
    {
        /// <summary>
        /// PrintCommand and SetCommand join these verbs to a path and value with commas, e.g.
        /// "print,/par/log/a/sc/period" or "set,/cur/file/a,x".
        /// </summary>
        private const string PrintCmd = "print";
        private const string SetCmd = "set";
        /// <summary>
        /// Each of these is sent alone in a packet by the stop methods; each a/b pair of constants
        /// below targets one of the two log files.
        /// </summary>
        private const string LogFileStopCommandA = "dm,/cur/file/a";
        private const string LogFileStopCommandB = "dm,/cur/file/b";
        private const string SetConstellationMaskLogParamA = "/par/out/elm/cur/file/a";
        private const string SetConstellationMaskLogParamB = "/par/out/elm/cur/file/b";
        /// <summary>
        /// Format strings filled by CreateFileCommand, which prefixes a non-empty name with /log/,
        /// so name "x" gives "create,/log/x:a".
        /// </summary>
        private const string CreateLogFileCommandA = "create,{0}:a";
        private const string CreateLogFileCommandB = "create,{0}:b";
        /// <summary>
        /// Set to a file name by the continue packs, with no /log/ prefix added, unlike the create
        /// commands.
        /// </summary>
        private const string ContinueLogA = "/cur/file/a";
        private const string ContinueLogB = "/cur/file/b";
        private const string GetLogParamA = "/par/log/a/sc/period";
        private const string GetLogParamB = "/par/log/b/sc/period";
        private const string GetLogParamElA = "/par/out/elm/cur/file/a";
        private const string GetLogParamElB = "/par/out/elm/cur/file/b";
        /// <summary>
        /// Completed by appending the record interval in invariant culture, so 0.5 gives
        /// "em,/cur/file/a,def:0.5" under any user locale.
        /// </summary>
        private const string LogCommandEmStartA = "em,/cur/file/a,def:";
        private const string LogCommandEmStartB = "em,/cur/file/b,def:";
        private const string LogFilesFolder = "/log/";
        /// <summary>
        /// Each opens a quoted event string; FreeEventCommand and AntHFreeEventCommand append the
        /// value and the closing quote.
        /// </summary>
        private const string FreeEventAntDymamicCommand = "event,\"_DYM=STATIC";
        private const string FreeEventSiteNameCommand = "event,\"_SIT=";
        private const string FreeEventAntTypeCommand = "event,\"_ANT=";
        private const string FreeEventAntHeightCommand = "event,\"_ANH=";

        /// <summary>
        /// Sends one print request for the datum's ell path and returns the output of each reply
        /// element in order; it throws on the first element with a receiver or system error, so no
        /// partial array is returned.
        /// </summary>
        public static string[] GetDatumEll(IReceiverClient client, UUID receiverUuid, string datum)
        {
            if (client == null)
            {
                throw new ArgumentNullException("client");
            }

            var datums = new List<string>();
            var dataPack = client.ReceiverSendPack(receiverUuid, GetDatumsEllPack(datum));
            foreach (var element in dataPack.Elements)
            {
                RaiseError(element);
                datums.Add(element.OutValue);
            }

            return datums.ToArray();
        }

        /// <summary>
        /// Substitutes the datum name for the [D] placeholder, so "WGS84" yields
        /// "print,/par/pos/datum/WGS84/ell".
        /// </summary>
        private static ClientDataPacket GetDatumsEllPack(string datum)
        {
            var clientPackElements = new List<ClientPackElement>
    {
        new ClientPackElement
        {
            Service = PackElementService.raw,
            inputValue = PrintCommand(
                "/par/pos/datum/[D]/ell".Replace("[D]", datum)),
            isList = true
        }
    };
            return CreateClientPack(clientPackElements.ToArray());
        }

        /// <summary>
        /// Returns [mask a, mask b]; each stays at 5 when its reply is missing or carries an error
        /// code, and replies are matched by their userComment tag, not by position.
        /// </summary>
        public static int[] GetLogElevationMasks(IReceiverClient client, UUID receiverUuid)
        {
            if (client == null)
            {
                throw new ArgumentNullException("client");
            }

            int[] masksEl = { 5, 5 };
            var dataPack = client.ReceiverSendPack(receiverUuid, GetLogFilesElmsClientPack());
            foreach (var element in dataPack.Elements.Where(el => el.ErrCode == PackElementErrCode.none))
            {
                if (element.userComment == "a")
                    masksEl[0] = int.Parse(element.OutValue);
                if (element.userComment == "b")
                    masksEl[1] = int.Parse(element.OutValue);
            }

            return masksEl;
        }

        /// <summary>
        /// Same scheme as GetLogElevationMasks but for record periods: each defaults to 1, and
        /// parsing uses invariant culture, so "0.5" reads as 0.5 under any locale.
        /// </summary>
        public static double[] GetLogPeriods(IReceiverClient client, UUID receiverUuid)
        {
            if (client == null)
            {
                throw new ArgumentNullException("client");
            }

            double[] periods = { 1d, 1d };
            var dataPack = client.ReceiverSendPack(receiverUuid, GetLogFilesPeriodsClientPack());
            foreach (var element in dataPack.Elements.Where(el => el.ErrCode == PackElementErrCode.none))
            {
                if (element.userComment == "a")
                    periods[0] = double.Parse(element.OutValue, CultureInfo.InvariantCulture);
                if (element.userComment == "b")
                    periods[1] = double.Parse(element.OutValue, CultureInfo.InvariantCulture);
            }

            return periods;
        }
 
        /// <summary>
        /// Sends only the file a stop command and throws on an error element; StopFileBCommand does
        /// the same for file b.
        /// </summary>
        public static void StopFileACommand(IReceiverClient client, UUID receiverUuid)
        {
            if (client == null)
            {
                throw new ArgumentNullException("client");
            }

            var dataPack = client.ReceiverSendPack(receiverUuid, GetLogFileStopPack(LogFileStopCommandA));
            foreach (var element in dataPack.Elements)
            {
                RaiseError(element);
            }
        }

        public static void StopFileBCommand(IReceiverClient client, UUID receiverUuid)
        {
            if (client == null)
            {
                throw new ArgumentNullException("client");
            }

            var dataPack = client.ReceiverSendPack(receiverUuid, GetLogFileStopPack(LogFileStopCommandB));
            foreach (var element in dataPack.Elements)
            {
                RaiseError(element);
            }
        }

        /// <summary>
        /// Shared send path for both start methods. It mutates the given list, appending the four
        /// antenna events after the mask, create and start commands so that all go in one packet.
        /// client is not checked here; the public callers check it.
        /// </summary>
        private static void StartFileCommand(IReceiverClient client, UUID receiverUuid, List<ClientPackElement> startFileCommands)
        {
            if (Config.Instance.AntennaFreeEvents)
            {
                // Site name, antenna type, height and slant flag come from the stored site
                // configuration for this receiver.
                var configuration = client.RcSiteConfigurationLoad(receiverUuid);
                startFileCommands.AddRange(AntFreeEventClientPack(
                    configuration.Name, configuration.AntennaType, configuration.AntennaHeight, configuration.AntennaSlant));
            }

            var dataPack = client.ReceiverSendPack(receiverUuid, CreateClientPack(startFileCommands));
            foreach (var element in dataPack.Elements)
            {
                RaiseError(element);
            }
        }

        /// <summary>
        /// Sends, in one packet and in this order, set mask, create file and start recording for
        /// file a, plus any antenna events.
        /// </summary>
        public static void StartFileACommand(
            IReceiverClient client, UUID receiverUuid, string logFileName, int elevationMask, float recInterval)
        {
            if (client == null)
            {
                throw new ArgumentNullException("client");
            }

            var startFileCommands = StartFileAClientPack(logFileName, elevationMask, recInterval);
            StartFileCommand(client, receiverUuid, startFileCommands);
        }

        public static void StartFileBCommand(
            IReceiverClient client, UUID receiverUuid, string logFileName, int elevationMask, float recInterval)
        {
            if (client == null)
            {
                throw new ArgumentNullException("client");
            }

            var startFileCommands = StartFileBClientPack(logFileName, elevationMask, recInterval);
            StartFileCommand(client, receiverUuid, startFileCommands);
        }

        /// <summary>
        /// Restarts recording into the existing file a by setting its path to logFileName, without
        /// setting the elevation mask or creating a file.
        /// </summary>
        public static void ContinueFileACommand(IReceiverClient client, UUID receiverUuid,
            string logFileName, float recInterval)
        {
            if (client == null)
            {
                throw new ArgumentNullException("client");
            }

            var dataPack = client.ReceiverSendPack(receiverUuid, ContinueFileAClientPack(logFileName, recInterval));
            foreach (var element in dataPack.Elements)
            {
                RaiseError(element);
            }
        }

        public static void ContinueFileBCommand(IReceiverClient client, UUID receiverUuid,
            string logFileName, float recInterval)
        {
            if (client == null)
            {
                throw new ArgumentNullException("client");
            }

            var dataPack = client.ReceiverSendPack(receiverUuid, ContinueFileBClientPack(logFileName, recInterval));
            foreach (var element in dataPack.Elements)
            {
                RaiseError(element);
            }
        }

        /// <summary>
        /// Only builds the packet, one remove command per name under /log/, for the caller to send;
        /// an empty array yields a packet with no elements.
        /// </summary>
        public static ClientDataPacket DeleteFilesClientPack(string[] logfiles)
        {
            return CreateClientPack(
                (from logFile in logfiles
                 select new ClientPackElement
                 {
                     Service = PackElementService.raw,
                     inputValue = String.Format(CultureInfo.CurrentCulture,
                         "remove,/log/{0}", logFile)
                 }).ToArray());
        }

        /// <summary>
        /// With name "x", mask 10 and interval 1 the list is "set,/par/out/elm/cur/file/a,10",
        /// "create,/log/x:a", "em,/cur/file/a,def:1". The mask is formatted with the current
        /// culture.
        /// </summary>
        public static List<ClientPackElement> StartFileAClientPack(
            string logFileName, int elevationMask, float recInterval)
        {
            return new List<ClientPackElement>
            {
                new ClientPackElement
                {
                    Service = PackElementService.raw,
                    inputValue = SetCommand(SetConstellationMaskLogParamA, elevationMask.ToString())
                },
                new ClientPackElement
                {
                    Service = PackElementService.raw,
                    inputValue = CreateFileCommand(CreateLogFileCommandA, logFileName)
                },
                new ClientPackElement
                {
                    Service = PackElementService.raw,
                    inputValue = StartFileACommand(recInterval)
                }
            };
        }

        /// <summary>
        /// Mirror of StartFileAClientPack that uses the b paths and the ":b" create suffix.
        /// </summary>
        public static List<ClientPackElement> StartFileBClientPack(
            string logFileName, int elevationMask, float recInterval)
        {
            return new List<ClientPackElement>
            {
                new ClientPackElement
                {
                    Service = PackElementService.raw,
                    inputValue = SetCommand(SetConstellationMaskLogParamB, elevationMask.ToString())
                },
                new ClientPackElement
                {
                    Service = PackElementService.raw,
                    inputValue = CreateFileCommand(CreateLogFileCommandB, logFileName)
                },
                new ClientPackElement
                {
                    Service = PackElementService.raw,
                    inputValue = StartFileBCommand(recInterval)
                }
            };
        }

        /// <summary>
        /// With name "x" and interval 2 this yields "set,/cur/file/a,x" then
        /// "em,/cur/file/a,def:2"; the name gets no /log/ prefix here.
        /// </summary>
        public static ClientDataPacket ContinueFileAClientPack(string logFileName, float recInterval)
        {
            var clientPackElements = new List<ClientPackElement>
            {
                new ClientPackElement
                {
                    Service = PackElementService.raw,
                    inputValue = SetCommand(ContinueLogA, logFileName)
                },
                new ClientPackElement
                {
                    Service = PackElementService.raw,
                    inputValue = StartFileACommand(recInterval)
                }
            };

            return CreateClientPack(clientPackElements.ToArray());
        }

        public static ClientDataPacket ContinueFileBClientPack(string logFileName, float recInterval)
        {
            var clientPackElements = new List<ClientPackElement>
            {
                new ClientPackElement
                {
                    Service = PackElementService.raw,
                    inputValue = SetCommand(ContinueLogB, logFileName)
                },
                new ClientPackElement
                {
                    Service = PackElementService.raw,
                    inputValue = StartFileBCommand(recInterval)
                }
            };

            return CreateClientPack(clientPackElements.ToArray());
        }

        /// <summary>
        /// GetLogPeriods reads these userComment tags to tell the two replies apart;
        /// GetLogFilesElmsClientPack uses the same tags for the masks.
        /// </summary>
        private static ClientDataPacket GetLogFilesPeriodsClientPack()
        {
            var clientPackElements = new List<ClientPackElement>
            {
                new ClientPackElement
                {
                    userComment = "a",
                    Service = PackElementService.raw,
                    inputValue = PrintCommand(GetLogParamA)
                },
                new ClientPackElement
                {
                    userComment = "b",
                    Service = PackElementService.raw,
                    inputValue = PrintCommand(GetLogParamB)
                }
            };

            return CreateClientPack(clientPackElements.ToArray());
        }

        private static ClientDataPacket GetLogFilesElmsClientPack()
        {
            var clientPackElements = new List<ClientPackElement>
            {
                new ClientPackElement
                {
                    userComment = "a",
                    Service = PackElementService.raw,
                    inputValue = PrintCommand(GetLogParamElA)
                },
                new ClientPackElement
                {
                    userComment = "b",
                    Service = PackElementService.raw,
                    inputValue = PrintCommand(GetLogParamElB)
                }
            };

            return CreateClientPack(clientPackElements.ToArray());
        }

        private static ClientDataPacket GetLogFileStopPack(string stopCommand)
        {
            var clientPackElements = new List<ClientPackElement>
            {
                new ClientPackElement
                {
                    Service = PackElementService.raw,
                    inputValue = stopCommand
                },
            };

            return CreateClientPack(clientPackElements.ToArray());
        }

        //
        // Create ClientPack command methods
        //
        private static ClientDataPacket CreateClientPack(IEnumerable<ClientPackElement> clientPackElements)
        {
            // Each call gets a new random PackId; ToList copies the elements, so later changes to
            // the source list do not reach the packet.
            return new ClientDataPacket
            {
                PackId = UUID.Random(),
                Elements = clientPackElements.ToList()
            };
        }

        /// <summary>
        /// Four events in order: the static marker, site name, antenna type, and height with an
        /// optional slant suffix; values are inserted as given.
        /// </summary>
        private static IEnumerable<ClientPackElement> AntFreeEventClientPack(
            string siteName, string antType, string antHeqight, bool antSlant)
        {
            return new List<ClientPackElement>
            {
                new ClientPackElement
                {
                    Service = PackElementService.raw,
                    inputValue = FreeEventCommand(FreeEventAntDymamicCommand, String.Empty)
                },
                new ClientPackElement
                {
                    Service = PackElementService.raw,
                    inputValue = FreeEventCommand(FreeEventSiteNameCommand, siteName)
                },
                new ClientPackElement
                {
                    Service = PackElementService.raw,
                    inputValue = FreeEventCommand(FreeEventAntTypeCommand, antType)
                },
                new ClientPackElement
                {
                    Service = PackElementService.raw,
                    inputValue = AntHFreeEventCommand(FreeEventAntHeightCommand, antHeqight, antSlant)
                },
            };
        }

        /// <summary>
        /// Appends "s" after the height when antSlant is set, so height "1.5" with slant gives
        /// event,"_ANH=1.5s" with the closing quote.
        /// </summary>
        private static string AntHFreeEventCommand(string freeEvent, string eventValue, bool antSlant)
        {
            return String.Format(
                CultureInfo.CurrentCulture, "{0}{1}{2}\"",
                freeEvent, eventValue, antSlant? "s" : String.Empty);
        }

        /// <summary>
        /// Maps an element's error code to an exception: receiver errors carry the raw receiver
        /// output, system errors carry ErrData, and any other code, including none, passes
        /// silently.
        /// </summary>
        private static void RaiseError(ClientPackElement clientPackElement)
        {
            if (clientPackElement == null)
            {
                throw new ArgumentNullException("clientPackElement");
            }

            if (clientPackElement.ErrCode == PackElementErrCode.receiver)
            {
                throw new Exception(clientPackElement.OutRaw + Environment.NewLine);
            }
            if (clientPackElement.ErrCode == PackElementErrCode.system)
            {
                throw new Exception(clientPackElement.ErrData + Environment.NewLine);
            }
        }

        private static string PrintCommand(string param)
        {
            return String.Format(CultureInfo.CurrentCulture, "{0},{1}", PrintCmd, param);
        }

        private static string SetCommand(string param, string value)
        {
            return String.Format(CultureInfo.CurrentCulture, "{0},{1},{2}", SetCmd, param, value);
        }

        private static string StartFileACommand(float recInterval)
        {
            return String.Format(CultureInfo.CurrentCulture,
                "{0}{1}", LogCommandEmStartA, recInterval.ToString(CultureInfo.InvariantCulture));
        }

        private static string StartFileBCommand(float recInterval)
        {
            return String.Format(CultureInfo.CurrentCulture,
                "{0}{1}", LogCommandEmStartB, recInterval.ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// A null name is not equal to String.Empty, so it becomes "/log/"; an empty name stays
        /// empty and gives "create,:a".
        /// </summary>
        private static string CreateFileCommand(string command, string fileName)
        {
            if (fileName != String.Empty)
                fileName = LogFilesFolder + fileName;
            return String.Format(CultureInfo.CurrentCulture, command, fileName);
        }

        /// <summary>
        /// With an empty value, as for the static marker, this yields event,"_DYM=STATIC" closed by
        /// a quote.
        /// </summary>
        private static string FreeEventCommand(string freeEvent, string eventValue)
        {
            return String.Format(CultureInfo.CurrentCulture, "{0}{1}\"", freeEvent, eventValue);
        }

        /// <summary>
        /// Skips the packet path and asks the WCF client directly, passing the status-info id and
        /// then the file name.
        /// </summary>
        public static bool FileExists(NetClient.Client client, string name, UUID statusInfoUuid)
        {
            return client.WcfClient.FileExists(statusInfoUuid, name);
        }
    }
}
