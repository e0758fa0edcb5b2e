/*
 * Keeps the program's user settings in one section of an XML file, which is read and written
 * through Nini. The Configuration property opens the file on first use and caches it. If the file
 * is missing, it is first created and filled with every default through GenerateAllKeys. Each
 * setting's getter writes its default when the key is absent and then reads the stored value back,
 * so a first read also saves it, and AutoSave writes every Set to disk at once. Lists are stored
 * as one joined string and object arrays as XML text. There are also helpers that round-trip a
 * string through bytes and isolated storage.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using Ionic.Zip;
using BraleTra;
using BraleTra.ServiceTypes;
using Nini.Config;

namespace NetControlLibrary
{
	using LocalResources = LocalResources.Properties.Resources;

	public class Config
	{
		/// <summary>
		/// The static constructor builds the single instance before any member is used, and the
		/// private constructor keeps it the only one; GenerateAllKeys reads the instance properties
		/// through it.
		/// </summary>
		static Config()
		{
			Instance = new Config();
		}

		private Config() { }

		public static Config Instance { get; private set; }

		#region Properties

		/// <summary>
		/// The section is named after this assembly's simple name, so renaming the assembly leaves
		/// the old settings in a section that is no longer read.
		/// </summary>
		private static string ConfigSectionName
		{
			get { return typeof(Config).Assembly.GetName().Name; }
		}

		/// <summary>
		/// Comes from BraleTra.Config.AppDataPath, not from AppDataPath below, which adds AppName
		/// under CommonApplicationData.
		/// </summary>
		internal static string ConfigDirectoryName
		{
			get { return BraleTra.Config.AppDataPath; }
		}

		#region Locations

		public static string CacheDirectoryName
		{
			get 
			{
				var assemblyLocation = Path.GetDirectoryName(typeof(Config).Assembly.Location);
				// GetDirectoryName gives null for a root path; the cache path is then an empty
				// string rather than a folder.
				if (assemblyLocation == null)
					return String.Empty;
				return Path.Combine(assemblyLocation, "CacheData");
			}
		}

		public static string AppResourcesPath
		{
			get { return Path.Combine(BraleTra.Config.AppDataPath, "Resources"); }
		}

		public static string ConfigFileName
        {
            // Joins the directory and ConfigFilename with the platform separator, so a directory D
            // gives D\DravirixGuiConfig.xml on Windows.
            get { return ConfigDirectoryName + Path.DirectorySeparatorChar + ConfigFilename; }
        }

		#endregion

		/// <summary>
		/// Every setting property reads and writes through this one cached section.
		/// </summary>
		private static IConfig Configuration
		{
			get
			{
				if (_configuration == null)
				{
					try
					{
						if (!File.Exists(ConfigFileName))
						{
							CreateConfigFile(ConfigDirectoryName, ConfigFileName);
						}
						IConfigSource source = new XmlConfigSource(ConfigFileName)
						{
							AutoSave = true
						};
						_configuration = source.Configs[ConfigSectionName];
						Log.Write(LocalResources.ConfigReadSuccess, ConfigFileName);
					}
					catch (Exception e)
					{
						var exc = new BraleTraException(LocalResources.ConfigReadUnSuccess, e);
						Log.Write(exc);
						// On any failure the file is deleted before the error is rethrown, and
						// _configuration stays null. The next access therefore creates a fresh
						// file of defaults, and the stored settings are lost.
						File.Delete(ConfigFileName);
						throw exc;
					}
				}
				return _configuration;
			}
		}

		/// <summary>
		/// Builds &lt;CommonApplicationData&gt;, DRAVIRIX NET and AppName joined by the platform
		/// separator; a null AppName leaves the path ending in the separator.
		/// </summary>
		public static string AppDataPath { get { return string.Format("{0}{1}DRAVIRIX NET{1}{2}",
				Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), Path.DirectorySeparatorChar, AppName); } }

		public static string AppName { get; set; }

		/// <summary>
		/// This setting is static, unlike the ones below, but it is stored in the same section.
		/// </summary>
		public static string[] LastGreisCommands
		{
			get
			{
				// Like every setting below, a missing key is first written with its default and
				// the value is then read back from the file, so the result is always the stored
				// one.
				if (!KeyExists(KeyLastGreisCommands))
					LastGreisCommands = new[] { ManualConsole.ManualInput.EmptyList };
				// Splits on any single character of the separator, not on the whole string as
				// DefaultDownloadPaths does: a stored "a|b" gives two commands here but one path
				// there. Empty pieces are dropped, so "a|\r\nb" gives "a" and "b" with no blanks
				// between them.
				return Configuration.GetString(KeyLastGreisCommands).Split(StringArraySeparator.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
			}
			set
			{
				Configuration.Set(KeyLastGreisCommands, String.Join(StringArraySeparator, value));
			}
		}

		public string LastPathLoadedScript
		{
			get
			{
				// Path settings with no stored value start at the user's Desktop folder.
				if (!KeyExists(KeyLastPathLoadedScript))
					LastPathLoadedScript = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
				return Configuration.GetString(KeyLastPathLoadedScript);
			}
			set
			{
				Configuration.Set(KeyLastPathLoadedScript, value);
			}
		}

		public string LastPathDownloadedFile
		{
			get
			{
				if (!KeyExists(KeyLastPathDownloadedFile))
					LastPathDownloadedFile = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
				return Configuration.GetString(KeyLastPathDownloadedFile);
			}
			set
			{
				Configuration.Set(KeyLastPathDownloadedFile, value);
			}
		}

		public string[] DefaultDownloadPaths
		{
			get
			{
				// An empty array is stored as an empty string, which reads back as an empty array
				// because empty entries are removed.
				if (!KeyExists(KeyDefaultDownloadPaths))
					DefaultDownloadPaths = new string[] { };
				return Configuration.GetString(KeyDefaultDownloadPaths).Split(new[] { StringArraySeparator }, StringSplitOptions.RemoveEmptyEntries);
			}
			set
			{
				Configuration.Set(KeyDefaultDownloadPaths, String.Join(StringArraySeparator, value));
			}
		}

		public string LastPathLogFile
		{
			get
			{
				if (!KeyExists(KeyLastPathLogFile))
					LastPathLogFile = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
				return Configuration.GetString(KeyLastPathLogFile);
			}
			set
			{
				Configuration.Set(KeyLastPathLogFile, value);
			}
		}

		public string LastPathReportFile
		{
			get
			{
				if (!KeyExists(KeyLastPathReportFile))
					LastPathReportFile = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
				return Configuration.GetString(KeyLastPathReportFile);
			}
			set
			{
				Configuration.Set(KeyLastPathReportFile, value);
			}
		}

		public string LastPathLoadedOptions
		{
			get
			{
				if (!KeyExists(KeyLastPathOptionsFile))
					LastPathLoadedOptions = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
				return Configuration.GetString(KeyLastPathOptionsFile);
			}
			set
			{
				Configuration.Set(KeyLastPathOptionsFile, value);
			}
		}

		public string LastPathLoadedFirmware
		{
			get
			{
				if (!KeyExists(KeyLastPathFirmwareFile))
					LastPathLoadedFirmware = Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
				return Configuration.GetString(KeyLastPathFirmwareFile);
			}
			set
			{
				Configuration.Set(KeyLastPathFirmwareFile, value);
			}
		}
		
		public string LastStatisticFile
		{
			get
			{
				// The statistics and RT folder settings start at the Personal (Documents) folder
				// instead.
				if (!KeyExists(KeyLastPathRtStatistic))
					LastStatisticFile = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				return Configuration.GetString(KeyLastPathRtStatistic);
			}
			set
			{
				Configuration.Set(KeyLastPathRtStatistic, value);
			}
		}

		public string LastRtFolder
		{
			get
			{
				if (!KeyExists(KeyLastPathRt))
					LastRtFolder = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
				return Configuration.GetString(KeyLastPathRt);
			}
			set
			{
				Configuration.Set(KeyLastPathRt, value);
			}
		}

		public bool WindowSizeInitialized
		{
			get
			{
				// Stays false until NetView's closing handler first stores the window size, so a
				// first start keeps the window's own size.
				if (!KeyExists(KeyWindowSizeInitialized))
					WindowSizeInitialized = KeyWindowSizeInitializedDefault;
				return Configuration.GetBoolean(KeyWindowSizeInitialized);
			}
			set
			{
				Configuration.Set(KeyWindowSizeInitialized, value);
			}
		}

		public int WindowSizeWidth
		{
			get
			{
				if (!KeyExists(KeyWindowSizeWidth))
					WindowSizeWidth = KeyWindowSizeWidthDefault;
				return Configuration.GetInt(KeyWindowSizeWidth);
			}
			set
			{
				Configuration.Set(KeyWindowSizeWidth, value);
			}
		}

		public int OptionsCount
		{
			get
			{
				if (!KeyExists(KeyOptionsCount))
					OptionsCount = DefaultOptionsCount;
				return Configuration.GetInt(KeyOptionsCount);
			}
			set
			{
				Configuration.Set(KeyOptionsCount, value);
			}
		}

		public bool WindowSizeFullScreen
		{
			get
			{
				if (!KeyExists(KeyWindowFullScreen))
					WindowSizeFullScreen = KeyWindowFullScreenDefault;
				return Configuration.GetBoolean(KeyWindowFullScreen);
			}
			set
			{
				Configuration.Set(KeyWindowFullScreen, value);
			}
		}

		public bool DisplayHelpOnStart
		{
			get
			{
				if (!KeyExists(KeyDisplayHelpOnStart))
					DisplayHelpOnStart = DefaultDisplayHelpOnStart;
				return Configuration.GetBoolean(KeyDisplayHelpOnStart);
			}
			set
			{
				Configuration.Set(KeyDisplayHelpOnStart, value);
			}
		}

		public bool TerminalIsEscapeSeq
		{
			get
			{
				if (!KeyExists(KeyTerminalIsescapeseq))
					TerminalIsEscapeSeq = DefaultTerminalIsescapeseq;
				return Configuration.GetBoolean(KeyTerminalIsescapeseq);
			}
			set
			{
				Configuration.Set(KeyTerminalIsescapeseq, value);
			}
		}

		public bool TerminalIsEndline
		{
			get
			{
				if (!KeyExists(KeyTerminalIsendline))
					TerminalIsEndline = DefaultTerminalIsendline;
				return Configuration.GetBoolean(KeyTerminalIsendline);
			}
			set
			{
				Configuration.Set(KeyTerminalIsendline, value);
			}
		}

		public string TaskSortParam
		{
			get
			{
				if (!KeyExists(KeyTaskSortParam))
					TaskSortParam = DefaultTaskSortParam;
				return Configuration.GetString(KeyTaskSortParam);
			}
			set
			{
				Configuration.Set(KeyTaskSortParam, value);
			}
		}

		public string[] DefaultBatFilesPaths
		{
			get
			{
				if (!KeyExists(KeyDefaultBatfilesPaths))
					DefaultBatFilesPaths = new string[] { };
				return Configuration.GetString(KeyDefaultBatfilesPaths).Split(new[] { StringArraySeparator }, StringSplitOptions.RemoveEmptyEntries);
			}
			set
			{
				Configuration.Set(KeyDefaultBatfilesPaths, String.Join(StringArraySeparator, value));
			}
		}

		/// <summary>
		/// Whether the general hub settings show the mobile clients' incoming service; on unless
		/// the config file turns it off.
		/// </summary>
		public bool MobileServerVisible
		{
			get
			{
				if (!KeyExists(KeyMobileServerVisible))
					MobileServerVisible = true;
				return Configuration.GetBoolean(KeyMobileServerVisible);
			}
			set
			{
				Configuration.Set(KeyMobileServerVisible, value);
			}
		}

		public bool MetricsVisible
		{
			get
			{
				if (!KeyExists(KeyMetricsVisible))
					MetricsVisible = DefaultMetricsVisible;
				return Configuration.GetBoolean(KeyMetricsVisible);
			}
			set
			{
				Configuration.Set(KeyMetricsVisible, value);
			}
		}

		public Boolean AntennaFreeEvents
		{
			get
			{
				if (!KeyExists(KeyAntennaEvents))
					AntennaFreeEvents = DefaultAntennaEvents;
				return Configuration.GetBoolean(KeyAntennaEvents);
			}
			set
			{
				Configuration.Set(KeyAntennaEvents, value);
			}
		}

		public int WindowSizeHeight
		{
			get
			{
				if (!KeyExists(KeyWindowSizeHeight))
					WindowSizeHeight = KeyWindowSizeHeightDefault;
				return Configuration.GetInt(KeyWindowSizeHeight);
			}
			set
			{
				Configuration.Set(KeyWindowSizeHeight, value);
			}
		}

		public BraleTra.ServiceTypes.DoubleOption[] Harmonics
		{
			get
			{
				// Defaults come from the instance field _defaultKeyHarmonics.
				if (!KeyExists(KeyHarmonics))
					Harmonics = _defaultKeyHarmonics;
				// The value is stored as XML text through XmlUtilities. A change made to the
				// returned array reaches the file only when an array is assigned to the setter.
				return XmlUtilities.GetObjectFromXml(typeof(BraleTra.ServiceTypes.DoubleOption[]), Configuration.GetString(KeyHarmonics)) as BraleTra.ServiceTypes.DoubleOption[];
			}
			set
			{
				Configuration.Set(KeyHarmonics, XmlUtilities.ObjectToXml(typeof(BraleTra.ServiceTypes.DoubleOption[]), value));
			}
		}

		public BraleTra.ServiceTypes.DoubleOption[] FullHarmonics
		{
			get
			{
				if (!KeyExists(KeyFullHarmonics))
					FullHarmonics = _defaultKeyFullHarmonics;
				return XmlUtilities.GetObjectFromXml(typeof(BraleTra.ServiceTypes.DoubleOption[]), Configuration.GetString(KeyFullHarmonics)) as BraleTra.ServiceTypes.DoubleOption[];
			}
			set
			{
				Configuration.Set(KeyFullHarmonics, XmlUtilities.ObjectToXml(typeof(BraleTra.ServiceTypes.DoubleOption[]), value));
			}
		}

		public string LastModemPort
		{
			get
			{
				if (!KeyExists(KeyLastModemPort))
					LastModemPort = DefaulLastModemPort;
				return Configuration.GetString(KeyLastModemPort);
			}
			set
			{
				Configuration.Set(KeyLastModemPort, value);
			}
		}

		public List<GridTemplate> MetricTemplates
		{
			get
			{
				if (!KeyExists(KeyMetricTemplates))
					MetricTemplates = DefaulMetricTemplates;
				return XmlUtilities.GetObjectFromXml(typeof (List<GridTemplate>), Configuration.GetString(KeyMetricTemplates)) as List<GridTemplate>;
			}
			set
			{
				Configuration.Set(KeyMetricTemplates, XmlUtilities.ObjectToXml(typeof (List<GridTemplate>), value));
			}
		}

		public string MetricTemplate
		{
			get
			{                                     
				if (!KeyExists(KeyMetricTemplate))
					MetricTemplate = MetricTemplates[0].Name;
				return Configuration.GetString(KeyMetricTemplate);
			}
			set
			{
				Configuration.Set(KeyMetricTemplate, value);
			}
		}

		public string HubMetricTemplate
		{
			get
			{
				if (!KeyExists(KeyHubMetricTemplate))
					HubMetricTemplate = MetricTemplates[0].Name;
				return Configuration.GetString(KeyHubMetricTemplate);
			}
			set
			{
				Configuration.Set(KeyHubMetricTemplate, value);
			}
		}

		public int SlotsCount
		{
			get
			{
				if (!KeyExists(KeySlotsCount))
					SlotsCount = DefaultKeySlotsCount;
				return Configuration.GetInt(KeySlotsCount);
			}
			set
			{
				Configuration.Set(KeySlotsCount, value);
			}
		}

		#region Keys Strings

		/// <summary>
		/// These strings are the names stored in the file and need not match the property names
		/// (LastPathLoadedScript is kept under LastPathsLoadedScript). Renaming one makes its
		/// getter treat the setting as unset and store the default again.
		/// </summary>
		private const string
			KeyMetricsVisible = "MetricsVisible",
			KeyMobileServerVisible = "MobileServerVisible",
			//       Antenna
			KeyAntennaEvents = "AntennaFreeEvents",

			KeyLastGreisCommands = "LastGreisCommands",
			KeyDisplayHelpOnStart = "DisplayHelpOnStart",
			KeyTerminalIsescapeseq = "TerminalIsEscapeSeq",
			KeyTerminalIsendline = "TerminalIsEndline",
			KeyOptionsCount = "OptionsCount",
			KeyHarmonics = "Harmonics",
			KeyFullHarmonics = "FullHarmonics",

				//      paths
			KeyLastPathLoadedScript = "LastPathsLoadedScript",
			KeyLastPathDownloadedFile = "LastPathsDownloadedFile",
			KeyDefaultDownloadPaths = "DefaultDownloadPaths",
			KeyLastPathLogFile = "LastPathLogFile",
			KeyLastPathReportFile = "LastPathReportFile",
			KeyLastPathOptionsFile = "LastPathOptionsFile",
			KeyLastPathFirmwareFile = "LastPathFirmwareFile",
			KeyLastPathRt = "LastRTFolder",
			KeyLastPathRtStatistic = "LastStatisticFile",

				//       window
			KeyWindowSizeInitialized = "WindowSizeInitialized",
			KeyWindowSizeWidth = "WindowSizeWidth",
			KeyWindowSizeHeight = "WindowSizeHeight",
			KeyWindowFullScreen = "WindowSizeFullScreen",
			 
				// other
			KeyTaskSortParam = "TaskSortParam",
			KeyDefaultBatfilesPaths = "DefaultBatFilesPaths",
			KeyLastModemPort = "LastModemPort",
			KeyMetricTemplates = "MetricTemplates",
			KeyMetricTemplate = "MetricTemplate",
			KeyHubMetricTemplate = "HubMetricTemplate",
			KeySlotsCount = "SlotsCount";

		#endregion
		#region Default Values

		/// <summary>
		/// Joins the entries of array settings; LastGreisCommands and DefaultDownloadPaths split it
		/// back in two different ways.
		/// </summary>
		private const string StringArraySeparator = "|\r\n";
		private const bool DefaultMetricsVisible = false;
		private const bool DefaultAntennaEvents = false;
		private const bool DefaultDisplayHelpOnStart = true;
		private const bool DefaultTerminalIsescapeseq = false;
		private const bool DefaultTerminalIsendline = true;
		private const int DefaultOptionsCount = 250;
		private const bool KeyWindowSizeInitializedDefault = false;
		private const int KeyWindowSizeWidthDefault = 800;
		private const int KeyWindowSizeHeightDefault = 600;
		private const bool KeyWindowFullScreenDefault = false;
		private const string DefaultTaskSortParam = "StartedTime";
		private const string DefaulLastModemPort = "COM1";

		/// <summary>
		/// Used only as defaults when Harmonics or FullHarmonics is missing; F4 is the only checked
		/// entry in both lists.
		/// </summary>
		private readonly BraleTra.ServiceTypes.DoubleOption[] _defaultKeyHarmonics = new BraleTra.ServiceTypes.DoubleOption[] {
			new BraleTra.ServiceTypes.DoubleOption {Checked = false, Description = "F1", Value = 0.0375 * 10},
			new BraleTra.ServiceTypes.DoubleOption {Checked = false, Description = "F2", Value = 1.92 * 10},
			new BraleTra.ServiceTypes.DoubleOption {Checked = false, Description = "F3", Value = 3.0875 * 10},
			new BraleTra.ServiceTypes.DoubleOption {Checked = true,  Description = "F4", Value = 6 * 10},
			new BraleTra.ServiceTypes.DoubleOption {Checked = false, Description = "F5", Value = 2.4 * 10},
		};

		private readonly BraleTra.ServiceTypes.DoubleOption[] _defaultKeyFullHarmonics = new BraleTra.ServiceTypes.DoubleOption[] {
			new BraleTra.ServiceTypes.DoubleOption {Checked = false, Description = "F1", Value = 0.0375 * 10},
			new BraleTra.ServiceTypes.DoubleOption {Checked = false, Description = "F2", Value = 1.92 * 10},
			new BraleTra.ServiceTypes.DoubleOption {Checked = false, Description = "F3", Value = 2.5  * 10},
			new BraleTra.ServiceTypes.DoubleOption {Checked = true,  Description = "F4", Value = 3.0875 * 10},
			new BraleTra.ServiceTypes.DoubleOption {Checked = false, Description = "F5", Value = 6 * 10},
			new BraleTra.ServiceTypes.DoubleOption {Checked = false, Description = "F6", Value = 0.15 * 10},
			new BraleTra.ServiceTypes.DoubleOption {Checked = false, Description = "F7", Value = 2*10},
			new BraleTra.ServiceTypes.DoubleOption {Checked = false, Description = "F8", Value = 2.6*10},
			new BraleTra.ServiceTypes.DoubleOption {Checked = false, Description = "F9", Value = 3.1*10},
			new BraleTra.ServiceTypes.DoubleOption {Checked = false, Description = "F10", Value = 6.1*10},
		};

		/// <summary>
		/// Default for MetricTemplates: one template with two columns, which makes Template1 the
		/// default for MetricTemplate and HubMetricTemplate.
		/// </summary>
		private static readonly List<GridTemplate> DefaulMetricTemplates = new List<GridTemplate>
		{
			new GridTemplate
			{
				Name = "Template1",
				Columns = new List<GridColumn>
				{
					new GridColumn
					{
						ColumnName = "Epochs",
						DataType = "System.Decimal",
						Format = "n0",
						Tag = string.Empty
					},
					new GridColumn
					{
						ColumnName = "Add",
						DataType = "System.String",
						Tag = string.Empty
					},
				},
				EpochsAcc = true
			}
		};
		private const int DefaultKeySlotsCount = 10;
		#endregion
		
		#endregion

		#region Class Properties/Methods

		private const string ConfigFilename = "DravirixGuiConfig.xml";

		/// <summary>
		/// Null until Configuration is first read or GenerateAllKeys runs; both of them assign it.
		/// </summary>
		private static IConfig _configuration;

		/// <summary>
		/// Encodes with StreamWriter's default UTF-8, which writes no byte-order mark. Flush is
		/// needed first: the writer buffers, and without it the stream would still be empty when
		/// copied.
		/// </summary>
		public static byte[] StringToArray(string s)
		{
			if (s == null)
				throw new ArgumentNullException("s");
			using (var memStr = new MemoryStream())
			{
				using (var sw = new StreamWriter(memStr))
				{
					sw.Write(s);
					sw.Flush();
					return memStr.ToArray();
				}
			}
		}

		/// <summary>
		/// Decodes with StreamReader's default UTF-8 and honours a byte-order mark if one is
		/// present, so it reverses StringToArray.
		/// </summary>
		public static string StringFromArray(byte[] data)
		{
			if (data == null)
				throw new ArgumentNullException("data");
			using (var memStr = new MemoryStream(data))
			{
				using (var sr = new StreamReader(memStr))
				{
					return sr.ReadToEnd();
				}
			}
		}

		/// <summary>
		/// Creates the folder if missing, saves an empty Nini XML document, then fills it with
		/// every default through GenerateAllKeys. A null or empty argument throws
		/// ArgumentNullException.
		/// </summary>
		public static void CreateConfigFile(string configDirectoryName, string configFullFilePath)
		{
			if (String.IsNullOrEmpty(configDirectoryName))
				throw new ArgumentNullException("configDirectoryName");
			if (String.IsNullOrEmpty(configFullFilePath))
				throw new ArgumentNullException("configFullFilePath");

			if (!Directory.Exists(configDirectoryName))
				Directory.CreateDirectory(configDirectoryName);
			new XmlConfigSource().Save(configFullFilePath);
			GenerateAllKeys(configFullFilePath);
		}

		private static bool KeyExists(String keyName)
		{
			// Matches names case-insensitively by lower-casing both with the current culture, and
			// scans every key on each call.
			return Configuration.GetKeys().Any(key => key.ToLower(CultureInfo.CurrentCulture) == keyName.ToLower(CultureInfo.CurrentCulture));
		}

		/// <summary>
		/// Writes the string to a file named Config in the user's isolated store for this assembly;
		/// FileMode.Create replaces any earlier contents.
		/// </summary>
		public static void SaveToIsolatedStorage(string s)
		{
			if (s == null)
				throw new ArgumentNullException("s");
			var store = IsolatedStorageFile.GetUserStoreForAssembly();
			using (var isfs = new IsolatedStorageFileStream(typeof (Config).Name, FileMode.Create, FileAccess.Write, FileShare.None, store))
			{
				byte[] bytes = StringToArray(s);
				isfs.Write(bytes, 0, bytes.Length);
			}
		}

		/// <summary>
		/// Reads back what SaveToIsolatedStorage wrote; FileMode.Open throws if nothing has been
		/// saved yet.
		/// </summary>
		public static string ReadFromIsolatedStorage()
		{
			var store = IsolatedStorageFile.GetUserStoreForAssembly();
			using (var isfs = new IsolatedStorageFileStream(typeof(Config).Name, FileMode.Open, FileAccess.Read, FileShare.Read, store))
			{
				var bytes = new byte[isfs.Length];
				isfs.Read(bytes, 0, bytes.Length);
				return StringFromArray(bytes);
			}
		}

		internal static void DeleteConigFile()
		{
			File.Delete(ConfigFileName);
		}

		/// <summary>
		/// Points _configuration at this file's section first, adding the section if it is absent.
		/// The getters below read and write through Configuration, and if _configuration were still
		/// null, Configuration would reopen the file on its own.
		/// </summary>
		public static void GenerateAllKeys(string configFilePath)
		{
			if (String.IsNullOrEmpty(configFilePath))
				throw new ArgumentNullException("configFilePath");
			if (File.Exists(configFilePath))
			{
				IConfigSource source = new XmlConfigSource(configFilePath)
				{
					AutoSave = true
				};
				if (source.Configs[ConfigSectionName] == null)
				{
					source.Configs.Add(ConfigSectionName);
				}
				_configuration = source.Configs[ConfigSectionName];

				// GetProperties returns the public static and instance properties, and reading
				// each getter stores its default when the key is missing. A failing getter is
				// logged and the remaining ones still run.
				foreach (var property in typeof(Config).GetProperties())
				{
					try
					{
						property.GetValue(Instance, System.Reflection.BindingFlags.Instance, null, null, CultureInfo.InvariantCulture);
					}
					catch (Exception e)
					{
						Log.Write(e);
					}
				}
			}
			else
			{
				// A missing file is not created here; CreateConfigFile creates it and then calls
				// this method.
				throw new Exception("Error while generate all config keys.");
			}
		}

		#endregion
	}
}
