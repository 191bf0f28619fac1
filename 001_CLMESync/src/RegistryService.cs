using System.Linq;
using Microsoft.Win32;

namespace CLMESync
{
    public static class RegistryService
    {
        /// <summary>
        /// Gets a string value from the registry. Can specify a default value - default is null.
        /// </summary>
        public static string GetStringValue(string keyName, string valueName, string Default = null)
        {
            try
            {
                return (string)Microsoft.Win32.Registry.GetValue(keyName, valueName, Default);
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// Sets a key in the registry:
        /// </summary>
        public static void SetStringValue(string keyName, string valueName, string value)
        {
            try
            {
                Microsoft.Win32.Registry.SetValue(keyName, valueName, value);
            }
            catch
            {
            }

        }
    }
}
