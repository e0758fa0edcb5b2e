using System.Collections.Generic;
using BraleTra.ServiceTypes;

namespace BraleTra.Core.Files
{
    /// <summary>
    /// The files the hub holds in its cache folder, by the uuid of the receiver file they copy.
    /// </summary>
    public static class FileDB
    {
        private static readonly Dictionary<UUID, string> Files = new Dictionary<UUID, string>();

        public static void AddFile(UUID file, string path)
        {
            lock (Files) Files[file] = path;
        }

        public static string GetFile(UUID file)
        {
            string path;
            lock (Files) return Files.TryGetValue(file, out path) ? path : null;
        }

        public static void DeleteAllFilesFromDb()
        {
            lock (Files) Files.Clear();
        }
    }
}
