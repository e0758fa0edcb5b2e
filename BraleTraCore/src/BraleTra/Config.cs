using System;
using System.Globalization;
using System.IO;

namespace BraleTra
{
    /// <summary>
    /// Locations and settings of the hub. The folders lie under the common application data
    /// folder, named after the program that starts the hub, as NetControlLibrary.Config does.
    /// </summary>
    public class Config
    {
        static Config()
        {
            Instance = new Config();
            TcpIncomingPort = 8001;
            NtripCasterPort = 2101;
            MobileIncomingPort = 8002;
        }

        private Config()
        {
            CurrentLocale = CultureInfo.CurrentUICulture.Name;
        }

        public static Config Instance { get; private set; }

        public static string AppName { get; set; }

        public static string AppDataPath
        {
            get
            {
                return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "DRAVIRIX NET"), AppName ?? string.Empty);
            }
        }

        public static string CacheDirectoryName
        {
            get { return Path.Combine(AppDataPath, "Cache"); }
        }

        public static string ResourcesDirectoryName
        {
            get { return Path.Combine(AppDataPath, "Resources"); }
        }

        /// <summary>
        /// The program's folder (not a shadow copy's).
        /// </summary>
        public static string ExecutableDirectoryName
        {
            get { return AppDomain.CurrentDomain.BaseDirectory; }
        }

        public static string HatanakaDirectory
        {
            get { return Path.Combine(ExecutableDirectoryName, "Hatanaka"); }
        }

        /// <summary>
        /// The ports of the hub's incoming services: receivers dialing in, the NTRIP caster (on
        /// NTRIP's own port) and mobile clients.
        /// </summary>
        public static int TcpIncomingPort { get; set; }

        public static int NtripCasterPort { get; set; }

        public static int MobileIncomingPort { get; set; }

        public string CurrentLocale { get; set; }
    }
}
