/*
 * Holds the shared literal values that the rest of the program uses to build and recognise text.
 * These include percent-delimited tokens, task and template names, command-line switches, format
 * version strings, receiver model tags, property keys, connection names, byte status codes, modem
 * command strings, a modem code lookup table, per-system counts, and receiver command templates.
 * Nothing here runs any logic: every member is either a compile-time const or a static field set
 * once when the class initialises. Several values appear under more than one name, and some
 * members are built from others, so those must be changed together.
 */
using System;
using System.Collections.Generic;
using LocalResources;

namespace BraleTra.ServiceTypes
{
    /// <summary>
    /// Members marked const are copied into each calling assembly at compile time, so changing one
    /// takes effect only after callers are rebuilt. The static fields are read at run time, but
    /// static fields cannot serve as switch case labels.
    /// </summary>
    public static class Constants
    {
        public const string Success = "Success";
        public const string ReceiverId = "%RECEIVER_ID%";
        public const string ReceiverName = "%RECEIVER_NAME%";
        public const string Date = "%DATE%";
        public const string Slant = "%Slant%";
        public const string AntennaId = "%ANTENNA_TYPE%";
        public const string AntennaHeight = "%ANTENNA_HEIGHT%";
        public const string TelnerenFile = "%TELNEREN_FILE%";
        public const string SpectrumDataTimeout = "Data timeout";
        public const string DefaultDailyTemplate = "Save Daily File";
        public const string DefaultDailySaveTask = "Default Daily Save Task";
        public const string YEAR = "%YEAR%";
        public const string FileName = "%FILE_NAME%";
        public const string GpsDay = "%GPS_DAY%";
        public const string UndefinedDay = "Undefined";
        public const string DefaultFileTemplate = "Save File";
        public const string SaveOnServer = "Save on server";
        public const string DailySaveOnServer = "Daily save on server";
        public const string Download = "Download";
        public const string DailyDOWNLOAD = "Daily Download";
        /// <summary>
        /// These are exact text values, so any stored or compared string must match them character
        /// for character, spelling included.
        /// </summary>
        public const string UploadToFtp = "Uploaad to Ftp";
        public const string DailyUploadToFtp = "Daily Uploaad to Ftp";
        public const string RunBatfile = "Run batch file";
        /// <summary>
        /// Plain file names with no directory, so they are resolved against whatever folder the
        /// caller uses.
        /// </summary>
        public const string HatannakaPath = "RNX2CRZ.BAT";
        public const string HatannakaCompr = "_compr.bat";
        public const string HatannakaComprZ = "_comprZ.bat";

        public const string TELNEREN2RNX = "TELNEREN2RNX";
        /// <summary>
        /// Several switches differ from a later one only by case: GG "-G" and G "-g", RR "-R" and R
        /// "-r", WW "-W" and W "-w", EE "-E" and E "-e". A case-insensitive comparison would merge
        /// each pair.
        /// </summary>
        public const string GG = "-G";
        public const string RR = "-R";
        public const string WW = "-W";
        public const string EE = "-E";
        public const string QQ = "-Q";
        public const string JJ = "-J";

        /// <summary>
        /// The C, L, D and S groups each carry the same ten suffixes: 1, 2, 5, 6, 7, 8, A, B, C and
        /// D.
        /// </summary>
        public const string C1 = "-C1";
        public const string C2 = "-C2";
        public const string C5 = "-C5";
        public const string C6 = "-C6";
        public const string C7 = "-C7";
        public const string C8 = "-C8";
        public const string CA = "-CA";
        public const string CB = "-CB";
        public const string CC = "-CC";
        public const string CD = "-CD";

        public const string L1 = "-L1";
        public const string L2 = "-L2";
        public const string L5 = "-L5";
        public const string L6 = "-L6";
        public const string L7 = "-L7";
        public const string L8 = "-L8";
        public const string LA = "-LA";
        public const string LB = "-LB";
        public const string LC = "-LC";
        public const string LD = "-LD";

        public const string D1 = "-D1";
        public const string D2 = "-D2";
        public const string D5 = "-D5";
        public const string D6 = "-D6";
        public const string D7 = "-D7";
        public const string D8 = "-D8";
        public const string DA = "-DA";
        public const string DB = "-DB";
        public const string DC = "-DC";
        public const string DD = "-DD";

        public const string S1 = "-S1";
        public const string S2 = "-S2";
        public const string S5 = "-S5";
        public const string S6 = "-S6";
        public const string S7 = "-S7";
        public const string S8 = "-S8";
        public const string SA = "-SA";
        public const string SB = "-SB";
        public const string SC = "-SC";
        public const string SD = "-SD";

        public const string P1 = "-P1";
        public const string P2 = "-P2";
        public const string _1EE = "-1EE";
        public const string AEE = "-AEE";
        public const string CO = "-CO";
        public const string L1P = "-L1P";
        public const string L2C = "-L2C";
        public const string SPR = "-SPR";
        public const string IEE = "-IEE";
        public const string Z = "-Z";
        public const string DF = "-DF";
        public const string DZ = "-DZ";
        public const string FN = "-FN";
        public const string D1P = "-D1P";
        public const string D2C = "-D2C";
        public const string UAS = "-UAS";
        public const string BDU = "-BDU";
        public const string I = "-i";
        public const string O = "-o";
        public const string N = "-n";
        public const string G = "-g";
        public const string R = "-r";
        public const string W = "-w";
        public const string E = "-e";
        public const string P = "-p";
        public const string OBS = "-OBS";
        public const string TS = "-TS";
        public const string ANT = "-ANT";
        public const string MAR = "-MAR";
        public const string V = "-V";
        /// <summary>
        /// The field name DEC does not match its value "-DCM", so search for the value rather than
        /// the name.
        /// </summary>
        public const string DEC = "-DCM";

        /// <summary>
        /// Version strings are compared as text, not as numbers, and Ver211E contains a space
        /// ("2.11 extended").
        /// </summary>
        public const string Ver210 = "2.10";
        public const string Ver211 = "2.11";
        public const string Ver211E = "2.11 extended";
        public const string Ver212 = "2.12";
        public const string Ver30 = "3.0";
        public const string Ver31 = "3.1";

        public const string Telneren2RnxTest = "Telneren2RnxTest";

        public const string Alpha = "ALPHA";
        public const string Alpha2 = "ALPHA2";
        public const string Delta = "DELTA";
        public const string GisMore = "GISMORE";
        public const string JLink = "JLINK";
        public const string Sigma = "SIGMA";
        public const string Triumph1 = "TRIUMPH1";
        public const string Triumph2 = "TRIUMPH2";
        public const string Triumph4 = "TRIUMPH4";
        public const string TriumphM = "TRIUMPH_1M";
        public const string TrVs = "TR_VS";
        public const string TrNt = "TR_NT";
        public const string TrLs = "TR_LS";
        public const string TrLs2 = "TR_LS2";
        public const string Oem = "OEM";

        /// <summary>
        /// Lowercase type names, distinct from the C# keywords. The field String hides the type
        /// name System.String as a member name inside this class.
        /// </summary>
        public const string List = "list";
        public const string Array = "array";
        public const string Integer = "integer";
        public const string Float = "float";
        public const string Enumerated = "enumerated";
        public const string Boolean = "boolean";
        public const string String = "string";
        /// <summary>
        /// Block (8192) is twice DefaultBlockSize (4096) and half MaxBlockSize (16384).
        /// </summary>
        public const int Block = 8192; //64*128 - размер буффера приема/передачи данных(8к)

        public const string FwEventModuleName = "FIRMWARE";
        public const string FsInitEventModuleName = "FSINIT";
        public const string ConnectingEventModuleName = "CONNECTING";
        public const string ModemPairingModuleName = "MODEM_PAIRING";
        public const string UsbConnectionName = "Usb";
        public const string IdProperty = "UsbReceiverId";
        public const string UUIDProperty = "uuid";
        public const string ProtocolType = "ProtocolType";
        public const string INFO = "Info";

        /// <summary>
        /// OutputNone ("None") and None ("none") differ only by case.
        /// </summary>
        public static string InfinityTrackTime = ">18";
        public static string UserDefined = "User Defined";
        public static string OutputTooltip = "Outgoing Message set for the port ";
        public static string OutputNone = "None";
        public static string None = "none";


        /// <summary>
        /// Device path strings, each beginning with "/dev/".
        /// </summary>
        public const string BltA = "/dev/blt/a";
        public const string BltB = "/dev/blt/b";
        public const string BltSerB = "/dev/ser/b";
        public const string BltSerE = "/dev/ser/e";
        public const string AnhSlant = "s"; 

        /// <summary>
        /// Имя дефолтного дневного сценария
        /// </summary>
        public static UUID DefaultDailyTemplateUuid = new UUID("19595180-2624-45d4-BB7D-D0E0D19A9148");

        /// <summary>
        /// Имя дефолтного файлового сценария
        /// </summary>
        public static UUID DefaultFileTemplateUuid = new UUID("E348F5A4-6FEC-4f74-8BCD-BD55C1E6BB00");

        /// <summary>
        /// Both extensions include the leading dot. Path.ChangeExtension accepts this form, and it
        /// can also be appended directly to a file name.
        /// </summary>
        public static string ConvertError = "Converting error";
        public static string TelnerenExtension = ".telneren";
        public static string Rtcm3Extension = ".rtcm3";

        /// <summary>
        /// RealTimeLogger
        /// </summary>
        public static string RealTimeLogger = "RealTimeLogger";

        /// <summary>
        /// Размер блока при отправке оптимальный для всех приемников новой платформы.
        /// </summary>
        public static int DefaultBlockSize = 4096;

        /// <summary>
        /// Размер блока при обновлении прошивок на Gx08
        /// </summary>
        public static int FwBlockSize = 512;

        /// <summary>
        /// Время ожидания ответа при обновлении прошивок
        /// </summary>
        public static int FwTimeout = 10;

        /// <summary>
        /// Максимальный возможный размер блока при отправке
        /// </summary>
        public static int MaxBlockSize = 16384;

        /// <summary>
        /// Время ожидания ответа при обновлении прошивок для старых платформ.
        /// </summary>
        public static int DefaultFwTimeout = 20;

        public static string FileUpEventModuleName = "FILE_UPLOAD";
        public static string SerialConnectionName = "Serial";
        public static string TcpConnectionName = "Tcp";


        /// <summary>
        /// Property key names. RawProperty's value "ComAdap" does not follow its field name.
        /// </summary>
        public static string AddressProperty = "Address";
        public static string PortProperty = "Port";
        public static string LogicalPortProperty = "LogicalPort";
        public static string PasswordProperty = "Password";
        public static string SslProperty = "SSL";
        public static string RawProperty = "ComAdap";
        public static string ParityProperty = "Parity";
        public static string BaudRateProperty = "BaudRate";
        public static string DataBitsProperty = "DataBits";
        public static string StopBitsProperty = "StopBits";
        public static string RtsEnableProperty = "RtsEnable";
        public static string CanChannelNumberProperty = "CanChannelNumber";
        public static string IDS = "Ids"; //У коннекций
        public static string CanBaudRate = "CanBaudRate"; //У коннекций


        public static string CanExtMessage = "CanExtMessage"; //У коннекций


        public static string CanErrMessage = "CanErrMessage"; //У коннекций


        public static string CanRemReqMessage = "CanRemReqMessage"; //У коннекций

        /// <summary>
        /// Each RT switch except RTDir, RTTimespan, RTIntrval and RTMessageOutput shares its value
        /// with a lowercase switch above, for example RTTimeout and W are both "-w".
        /// </summary>
        public static string RTAddress = "-r";
        public static string RTDir = "-d";
        public static string RTTimespan = "-t";
        public static string RTPrefix = "-p";
        public static string RTIntrval = "-s";
        public static string RTTimeout = "-w";
        public static string RTRinex = "-e";
        public static string RTMessageOutput = "-m";

        /// <summary>
        /// Read once from the resources when this class first initialises, so a later change of UI
        /// culture does not change the stored text.
        /// </summary>
        public static string Receiver = LocalResources.Properties.Resources.ReceiverDefaultString;

        public static string Auto = "AUTO";
        /// <summary>
        /// "$GPGGA" is the NMEA 0183 GGA sentence header. The two header names below keep the
        /// trailing colon of an HTTP header line.
        /// </summary>
        public static string GgaHeader = "$GPGGA";
        public static string AutorizationHeader = "Authorization:";
        public static string STR = "STR";
        public const decimal Luft = 1000;
        public static string UserAgent = "User-Agent:";

        /// <summary>
        /// Шифр коннекции Bluetooth.
        /// </summary>
        public static string Bluetooth = "Bluetooth";

        /// <summary>
        /// Шифр коннекции SerialA.
        /// </summary>
        public static string SerialA = "Serial (a)";

        /// <summary>
        /// Шифр коннекции SerialB.
        /// </summary>
        public static string SerialB = "Serial (b)";

        /// <summary>
        /// Шифр коннекции SerialC.
        /// </summary>
        public static string SerialC = "Serial (c)";

        /// <summary>
        /// Шифр коннекции SerialD.
        /// </summary>
        public static string SerialD = "Serial (d)";

        /// <summary>
        /// Шифр коннекции CanA.
        /// </summary>
        public static string CanA = "CAN (a)";

        /// <summary>
        /// Шифр коннекции CanB.
        /// </summary>
        public static string CanB = "CAN (b)";

        /// <summary>
        /// Шифр коннекции TcpCl.
        /// </summary>
        public static string TcpCl = "TCPCL";
        /// <summary>
        /// Шифр коннекции TcpA.
        /// </summary>
        public static string TcpA = "TCP (a)";


        /// <summary>
        /// Шифр коннекции TcpB.
        /// </summary>
        public static string TcpB = "TCP (b)";

        /// <summary>
        /// Шифр коннекции TcpC.
        /// </summary>
        public static string TcpC = "TCP (c)";

        /// <summary>
        /// Шифр коннекции TcpD.
        /// </summary>
        public static string TcpD = "TCP (d)";

        /// <summary>
        /// Шифр коннекции TcpE.
        /// </summary>
        public static string TcpE = "TCP (e)";

        /// <summary>
        /// Шифр коннекции USB.
        /// </summary>
        public static string Usb = "USB";

        public static string UsbPort = "/usb";


        /// <summary>
        /// Byte status codes. NavstUra15 reuses 12, and the numbering jumps after 31 (42, 45,
        /// 51–58, 71–79), so do not infer a code from its position.
        /// </summary>
        public static byte NavstCA = 0;
        public static byte NavstP1 = 1;
        public static byte NavstP2 = 2;
        public static byte NavstIonoFree = 3;
        public static byte NavstNoMeas = 4;
        public static byte NavstNoEph = 5;
        public static byte NavstHealthEph = 6;
        public static byte NavstHealthTime = 7;
        public static byte NavstHealthVector = 8;
        public static byte NavstHealthUnknown = 9;
        public static byte NavstHealthAlm = 10;
        public static byte NavstAlert = 11;
        public static byte NavstBadAccuracy = 12;
        public static byte NavstUra15 = NavstBadAccuracy;
        public static byte NavstExcSvnum = 13;
        public static byte NavstExcFrqnum = 14;
        public static byte NavstSvUnknown = 15;
        public static byte NavstElvMask = 16;
        public static byte NavstEphemerisData = 17;
        public static byte NavstOldEph = 18;
        public static byte NavstNavSYSTEM = 19;
        public static byte NavstDiffCor = 20;
        public static byte NavstGhost = 21;
        public static byte NavstRaim = 22;
        public static byte NavstSnrMask = 23;
        public static byte NavstAtmoCorr = 24;
        public static byte NavstStepDetector = 25;
        public static byte NavstDll = 26;
        public static byte NavstIonoCor = 27;
        public static byte NavstCoarseRaim = 28;
        public static byte NavstEphIdx = 29;
        public static byte NavstRtkUnused = 30;
        public static byte NavstRtkWrong = 31;
        public static byte NavstL2C = 42;
        public static byte NavstL5 = 45;
        public static byte NavstRtkCA = 51;
        public static byte NavstRtkP1 = 52;
        public static byte NavstRtkP2 = 53;
        public static byte NavstRtkP1P2 = 54;
        public static byte NavstRtkCaP2 = 55;
        public static byte NavstRtkL2C = 56;
        public static byte NavstRtkP1L2C = 57;
        public static byte NavstRtkCaL2C = 58;
        public static byte NavstRtkL5 = 71;
        public static byte NavstRtkCaL5 = 72;
        public static byte NavstRtkP1L5 = 73;
        public static byte NavstRtkP2L5 = 74;
        public static byte NavstRtkP1P2L5 = 75;
        public static byte NavstRtkCaP2L5 = 76;
        public static byte NavstRtkL2Cl5 = 77;
        public static byte NavstRtkP1L2Cl5 = 78;
        public static byte NavstRtkCaL2Cl5 = 79;

        /// <summary>
        /// Every command here ends in "\r\n" except JlCmdOn and JlDstaddr, which carry no line
        /// ending of their own.
        /// </summary>
        public static string JlCmdOn = "####";
        public static string JlCmdOff = "mcu cli off\r\n";
        public static string JlInfo = "jlinfo\r\n";
        public static string JlOwnaddr = "jlbt ownaddr\r\n";
        public static string JlDstaddr = "jlbt dstaddr";
        public static string JlMasterOn = "jlbt master on\r\n";
        public static string JlRoute = "jlroute mdmbt\r\n";
        public static string JlBtOn = "jldev bt on\r\n";
        public static string JlReset = "mcu boot\r\n";
        public static string JlMasterOff = "jlbt master off\r\n";
        public static string JlRouteOff = "jlroute mdmser\r\n";
        public static string JlBtOff = "jldev bt off\r\n";


        /// <summary>
        /// These replies and commands end in "\r\n". AwCmdOn, AwDstaddr and WaitDone have no line
        /// ending.
        /// </summary>
        public static string ModemAnswer = "@00\r\n";
        public static string ModemAnswerDone = "DONE\r\n";
        /// <summary>
        /// EmptyAddr is twelve '0' characters.
        /// </summary>
        public static string EmptyAddr = "000000000000";
        public static string AwCmdOn = "+++";
        public static string AwCmdOff = "DATAMODE\r\n";
        public static string AwInfo = "INFO\r\n";
        public static string AwBtOff = "@BT OFF\r\n";
        public static string AwBrPin = "@BT PIN 1234\r\n";
        public static string AwMasterOn = "@BT MASTER 1\r\n";
        public static string AwMasterOff = "@BT MASTER 0\r\n";
        public static string AwDstaddr = "@BT ADDR";
        public static string AwBtYes = "@BT YES\r\n";
        public static string AwBtOn = "@BT ON\r\n";
        public static string AwSave = "SAVE\r\n";
        public static string AwBtOnAnswer = "@DONE\r\n";
        public static string WaitDone = "Wait DONE";
        public static string AwDPortDataArxOn = "DPORT DATARX 2\r\n";
        public static string AwDPortDataArxOff = "DPORT DATARX 0\r\n";
        public static string AwDPortDataAtxOn = "DPORT DATATX 2\r\n";
        public static string AwDPortDataAtxOff = "DPORT DATATX 0\r\n";

        /// <summary>
        /// Every code listed here is also a key in ModemModels, so add new codes to both. The
        /// readonly modifier fixes the array reference, not its elements.
        /// </summary>
        public static readonly string[] FhModem = new[] { "41", "51", "80", "81" };
        /// <summary>
        /// Built from the Triumph1, TriumphM and Triumph2 consts during type initialisation, so it
        /// holds their text, for example "TRIUMPH1".
        /// </summary>
        public static readonly string[] ModemViaBluetooth = new[] { Triumph1, TriumphM, Triumph2 };

        /// <summary>
        /// Maps code strings to model names. Several codes share one name, for example both "28"
        /// and "74" map to "LMR400". The indexer throws KeyNotFoundException for a missing code,
        /// whereas TryGetValue returns false; the "unknown" key maps to itself and can serve as a
        /// fallback. Keys use the default case-sensitive comparer.
        /// </summary>
        public static Dictionary<string, string> ModemModels = new Dictionary<string, string>()
        {
            {"28", "LMR400"}, {"74", "LMR400"},
            {"39", "LMR400EXT"},
            {"71", "AW100RX"},
            {"35", "HPT435BT"}, {"43", "AW435BT"},
            {"46", "HPT404BT"}, {"48", "AW400BT"}, {"61", "AW401BT BAT"}, {"70", "AW401BT"}, {"79", "HPT401BT BAT"},
            {"41", "FH915"}, {"51", "AW900BT"},
            {"80", "HPT901BT"}, {"81", "HPT901BT BAT"},
            {"unknown", "unknown"}
        };

        public static string Fh = "fh";
        public static string Uhf = "uhf";
        /// <summary>
        /// Unknown equals the "unknown" key in ModemModels, so it can be used to look up that
        /// entry.
        /// </summary>
        public static string Unknown = "unknown";


        /// <summary>
        /// Plain static ints grouped by satellite system: the Max fields first, then block counts,
        /// then the Sig fields per system.
        /// </summary>
        public static int MaxGps = 16;
        public static int MaxGlo = 12;
        public static int MaxSbas = 6;
        public static int MaxQzss = 2;
        public static int MaxBeidou = 10;
        public static int MaxGal = 5;
        public static int MaxIrnss = 4;
        public static int RTCM31005 = 19;
        public static int RTCM31006 = 21;
        public static int RTCM31007 = 36;
        public static int RTCM31008 = 68;
        public static int SystemParameters = 2;
        public static int GpsEph = 61;
        public static int GloEph = 45;
        public static int StringPar = 32;
        public static int GpsSig = 5;
        public static int GloSig = 4;
        public static int SbasSig = 2;
        public static int QzssSig = 5;
        public static int BeidouSig = 3;
        public static int GalSig = 4;
        public static int IrnssSig = 1;
        /// <summary>
        /// Text fragments without line endings. StringEnd is a bare "\n", unlike the "\r\n" in the
        /// modem strings.
        /// </summary>
        public const string LoginAnswer = "login:";
        public const string PasswordAnswer = "Password:";
        public const string ConfirmAnswer = "Logged";
        public const string IncorrectAnswer = "incorrect";
        public const string StringEnd = "\n";




        /// <summary>
        /// Attempts is a const, so callers compiled against it keep 3 until they are rebuilt.
        /// </summary>
        public const int Attempts = 3;



        public const string EventModuleName = "SPECTRUM";
        public const string RadioSpectrumModuleName = "Modem_SPECTRUM";
        /// <summary>
        /// A brace-enclosed, comma-separated list in which every item is "n".
        /// </summary>
        public const string CompOff = "{n,n,n,n,n,n,n,n,n,n,n,n,n,n,n,n,n,n,n,n,n,n,n,n,n,n,n,n,n,n}";
        public const string PrintParCommand = "print";
        public const string SetParCommand = "set";
        /// <summary>
        /// Lines are separated by "\n". The command carries the token "%rts%", which RtsCtsRe also
        /// contains.
        /// </summary>
        public const string RtsCtsCommand = "\n#OFF#\ndm\n%rts%set,/par/cur/term/rtscts,off\n";

        /// <summary>
        /// Identical to RtsCtsCommand except that the "dm" line after "#OFF#" is left out.
        /// </summary>
        public const string RtsCtsCommandTerminal = "\n#OFF#\n%rts%set,/par/cur/term/rtscts,off\n";

        /// <summary>
        /// Contains the same "%rts%" token as the two commands above and ends in "\r\n".
        /// </summary>
        public const string RtsCtsRe = "RE%rts%\r\n";
        /// <summary>
        /// "off" is the same value written at the end of the rtscts set command above.
        /// </summary>
        public const string OffValue = @"off";
        public const string OnValue = @"on";

        public const string WPar = @"********";

        /// <summary>
        /// A multi-line command string whose lines are separated by "\n".
        /// </summary>
        public const string InitCommand = "#\ndm\n##OFF##\ndm\n%%\n";

        public const string StopMessagesCommand = "#\ndm\n||\ndm\n||####\ndm\n";

        public const string CloseCommand = "#\ndm\n||\ndm\n||####\ndm";


        public const string StopFileaCommand = "dm,/cur/file/a";
        public const string StopFilebCommand = "dm,/cur/file/b";

        /// <summary>
        /// A composite format string with a single {0} item. For example,
        /// string.Format(CreateFileaCommand, "log") yields "create,log:a".
        /// </summary>
        public const string CreateFileaCommand = "create,{0}:a";
        public const string SetCurFileaParam = "/cur/file/a";

        public const string SetCurFilebParam = "/cur/file/b";
        public const string CreateFilebCommand = "create,{0}:b";

        /// <summary>
        /// Ends with "def:" and nothing after the colon.
        /// </summary>
        public const string StartFileaCommand = "em,/cur/file/a,def:";
        public const string StartFilebCommand = "em,/cur/file/b,def:";

        public const string CurLogaElmParam = "/par/out/elm/cur/file/a";
        public const string CurLogbElmParam = "/par/out/elm/cur/file/b";
        public const string CurLogaPeriodParam = "/par/log/a/sc/period";
        public const string CurLogbPeriodParam = "/par/log/b/sc/period";

        /// <summary>
        /// Each value opens a double quote that is not closed in the string. DymFreeEvent already
        /// includes the value STATIC, while the other three end at "=".
        /// </summary>
        public const string DymFreeEvent = "event,\"_DYM=STATIC";
        public const string SitFreeEvent = "event,\"_SIT=";
        public const string AntFreeEvent = "event,\"_ANT=";
        public const string AnhFreeEvent = "event,\"_ANH=";

        public const string DatumsParamEll = "/par/pos/datum/[D]/ell";
        public const string SpectrumsFolder = "Spectrums";

        public const string RemoteConnectionName = "Remote";
        public const string ProtocoltypeProperty = "ProtocolType";
        public const string INFOProperty = "Info";
        /// <summary>
        /// Takes four format items. For example, string.Format(RuleCmd, "set", "/cur", "a", "b")
        /// yields "set,/par/cur/telneren/ab".
        /// </summary>
        public const string RuleCmd = "{0},/par{1}/telneren/{2}{3}";
        /// <summary>
        /// Takes three format items. For example, string.Format(ModeCmd, "print", "", "") yields
        /// "print,/par/imode".
        /// </summary>
        public const string ModeCmd = "{0},/par{1}/imode{2}";
        /// <summary>
        /// The concatenation of literals is folded at compile time into {nscmd,37,n,""}, which has
        /// the same four-field shape as EmptyRule.
        /// </summary>
        public const string Rule1 = "{nscmd,37," + "n" + "," + "\"" + "\"" + "}";
        /// <summary>
        /// Rule1 and EmptyRule contain literal braces, so they must be passed as arguments, not as
        /// the format string, to string.Format. Used as the format string, either one throws
        /// FormatException.
        /// </summary>
        public const string EmptyRule = "{none,-1,y,\"\"}";

    }
}
