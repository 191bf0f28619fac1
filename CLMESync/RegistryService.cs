using System.Linq;
using Microsoft.Win32;

namespace CLMESync
{
    public static class RegistryService
    {
        // Keys are opened and closed here: Mono's Registry.GetValue and SetValue leave their key
        // open, and Mono then never reads that key again, so a value that another program sets
        // later would not be seen.
        private static RegistryKey Root(string keyName) => keyName.StartsWith("HKEY_LOCAL_MACHINE") ? Registry.LocalMachine : Registry.CurrentUser;
        private static string SubKey(string keyName) => keyName.Substring(keyName.IndexOf('\\') + 1);

        /// <summary>
        /// Gets a string value from the registry. Can specify a default value - default is null.
        /// </summary>
        public static string GetStringValue(string keyName, string valueName, string Default = null)
        {
            try
            {
                using (RegistryKey key = Root(keyName).OpenSubKey(SubKey(keyName)))
                {
                    return key == null ? Default : (string)key.GetValue(valueName, Default);
                }
            }
            catch
            {
                return Default;
            }
        }
        /// <summary>
        /// Sets a key in the registry:
        /// </summary>
        public static void SetStringValue(string keyName, string valueName, string value)
        {
            try
            {
                using (RegistryKey key = Root(keyName).CreateSubKey(SubKey(keyName)))
                {
                    key.SetValue(valueName, value);
                }
            }
            catch
            {
            }

        }
    }
}
