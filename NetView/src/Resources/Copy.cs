/*
 * Writes files embedded in the executing assembly out to disk. Prepare first copies the XML files
 * and the tcl file into the resources folder, then a database and an executable into the
 * executable folder. Each name is looked up as a manifest resource under the NetView.Resources
 * prefix and written over any file already there. A failure in the first group reaches the caller,
 * while a failure in the second group is only logged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using BraleTra;

namespace NetView.Resources
{
    public class Copy
    {
        public static void Prepare()
        {
            PrepareXmls();
            PrepareExecutable();
        }

        private static void PrepareXmls()
        {
            var files = new List<string>
                            {
                                "FwBase.xml",
                                "Options.xml",
                                "ParamsMarkup.xml",
                                "ReceiverConfig.tcl"
                            };

            PrepareResources(Config.ResourcesDirectoryName, files);
        }

        public static void PrepareExecutable()
        {
            try
            {
                var files = new List<string>
                            {
                                "antennas.db3",
                                "RealTimeLogger.exe"
                            };

                // Errors here are logged and swallowed, so startup goes on even if these two files
                // cannot be written.
                PrepareResources(Config.ExecutableDirectoryName, files);
            }
            catch (Exception e)
            {
                Log.Write(e);
            }

        }

        private static void PrepareResources(string folder, IEnumerable<string> files)
        {
            // The folder is created when missing so that File.Open below can create files inside
            // it.
            if (!Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }

            Assembly myAssembly = Assembly.GetExecutingAssembly();

            foreach (string file in files)
            {
                // A resource name that is not found yields a null stream, which CopyFile rejects
                // with ArgumentNullException.
                using (Stream stream = myAssembly.GetManifestResourceStream("NetView.Resources." + file))
                {
                    CopyFile(stream, folder, file);
                }
            }
        }

        private static void CopyFile(Stream stream, string dir, string file)
        {
            if (stream == null)
            {
                throw new ArgumentNullException("stream");
            }

            var data = new byte[stream.Length];
            stream.Read(data, 0, (int)stream.Length);

            // FileMode.Create replaces an existing file, so each start rewrites it from the
            // embedded copy.
            using (var f = File.Open(Path.Combine(dir, file), FileMode.Create))
            {
                f.Write(data, 0, data.Length);
            }
        }
    }
}
