/*
 * Stand-in for the Windows registry (Microsoft.Win32.Registry and RegistryKey), which .NET has only on Windows.
 * Only the members the program calls: SystemBaseOper.CheckSoftware reads the uninstall list, and
 * CRegistryKey.BootStartUp writes the Run key. The keys and their values are the lines of registry.txt beside the
 * program (copied from stubs/Win32/registry.txt), read again at each call and written back at each change:
 *   KEY PATH|VALUE NAME|VALUE   (a key path alone is a key without values; names are not case-sensitive)
 * A key exists while a line names it or a key under it. Values are kept as text.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Microsoft.Win32
{
    public static class Registry
    {
        public static readonly RegistryKey LocalMachine = new RegistryKey("HKEY_LOCAL_MACHINE", true);
        public static readonly RegistryKey CurrentUser = new RegistryKey("HKEY_CURRENT_USER", true);
    }

    public sealed class RegistryKey : IDisposable
    {
        private static readonly string FilePath = Path.Combine(AppContext.BaseDirectory, "registry.txt");
        private static readonly object FileLock = new object();
        private readonly string path;
        private readonly bool writable;

        internal RegistryKey(string path, bool writable)
        {
            this.path = path;
            this.writable = writable;
        }

        /// <summary>
        /// 打开子项, 不存在时为 null
        /// </summary>
        public RegistryKey OpenSubKey(string name, bool writable = false)
        {
            string sub = path + "\\" + name.Trim('\\');
            return Lines().Any(line => Within(line[0], sub)) ? new RegistryKey(sub, writable) : null;
        }

        /// <summary>
        /// 打开子项, 不存在时创建它(可写)
        /// </summary>
        public RegistryKey CreateSubKey(string subkey)
        {
            RegistryKey key = OpenSubKey(subkey, true);
            if (key == null)
            {
                key = new RegistryKey(path + "\\" + subkey.Trim('\\'), true);
                Change(lines => lines.Add(new[] { key.path }));
            }
            return key;
        }

        public string[] GetSubKeyNames()
        {
            return Lines().Where(line => line[0].StartsWith(path + "\\", StringComparison.OrdinalIgnoreCase))
                .Select(line => line[0].Substring(path.Length + 1).Split('\\')[0])
                .Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
        }

        public object GetValue(string name)
        {
            return Lines().FirstOrDefault(line => IsValue(line, name))?[2];
        }

        public void SetValue(string name, object value)
        {
            Change(lines =>
            {
                lines.RemoveAll(line => IsValue(line, name));
                lines.Add(new[] { path, name, value.ToString() });
            });
        }

        public void DeleteValue(string name, bool throwOnMissingValue)
        {
            if (GetValue(name) == null && throwOnMissingValue)
            {
                throw new ArgumentException("No value exists with that name.");
            }
            Change(lines => lines.RemoveAll(line => IsValue(line, name)));
        }

        public void Close()
        {
        }

        public void Dispose()
        {
        }

        private bool IsValue(string[] line, string name)
        {
            return line.Length == 3 && string.Equals(line[0], path, StringComparison.OrdinalIgnoreCase)
                && string.Equals(line[1], name, StringComparison.OrdinalIgnoreCase);
        }

        private static bool Within(string key, string ancestor)
        {
            return string.Equals(key, ancestor, StringComparison.OrdinalIgnoreCase)
                || key.StartsWith(ancestor + "\\", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// 每行: 项路径, 或 项路径|值名|值
        /// </summary>
        private static List<string[]> Lines()
        {
            lock (FileLock)
            {
                return File.Exists(FilePath)
                    ? File.ReadAllLines(FilePath).Where(line => line.Trim().Length > 0).Select(line => line.Split('|', 3)).ToList()
                    : new List<string[]>();
            }
        }

        private void Change(Action<List<string[]>> change)
        {
            if (!writable)
            {
                throw new UnauthorizedAccessException("Cannot write to the registry key.");
            }
            lock (FileLock)
            {
                List<string[]> lines = Lines();
                change(lines);
                File.WriteAllLines(FilePath, lines.Select(line => string.Join("|", line)));
            }
        }
    }
}
