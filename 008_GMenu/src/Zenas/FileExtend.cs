using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Zenas.ClassLib
{
    /// <summary>The separator that the code joins paths with: this machine's.</summary>
    public static class CSeparator
    {
        public static readonly string sPathDiv = Path.DirectorySeparatorChar.ToString();
    }

    public static class FileConfig
    {
        /// <summary>The user's application-data folder, with a trailing separator.</summary>
        public static string ConfigPath => Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create) + CSeparator.sPathDiv;

        /// <summary>The user's roaming application-data folder for folderName, with a trailing separator.</summary>
        public static string GetRoamingPath(string folderName)
        {
            return ConfigPath + folderName + CSeparator.sPathDiv;
        }
    }

    /// <summary>Path helpers; a path may be written with '\' or '/'.</summary>
    public static class FileExtend
    {
        private static string Local(string path)
        {
            return path?.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
        }

        public static string GetFileNameWithoutExtension(this string path)
        {
            return Path.GetFileNameWithoutExtension(Local(path));
        }

        public static string GetFileName(this string path)
        {
            return Path.GetFileName(Local(path));
        }

        public static string GetExtension(this string path)
        {
            return Path.GetExtension(Local(path));
        }

        public static List<FileInfo> GetAllFilesInDirectory(string directory)
        {
            return new DirectoryInfo(Local(directory)).GetFiles("*", SearchOption.AllDirectories).ToList();
        }

        /// <summary>Creates the file's folder, and the file where it is missing.</summary>
        public static void CreateFile(this string path)
        {
            string file = Local(path);
            string folder = Path.GetDirectoryName(file);
            if (!string.IsNullOrEmpty(folder))
            {
                Directory.CreateDirectory(folder);
            }
            if (!File.Exists(file))
            {
                File.Create(file).Dispose();
            }
        }
    }
}
