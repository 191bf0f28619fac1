/*
 * Finds a running CLME20 process by name. If one is found, its main window is brought forward; if
 * none is running, the program is started from the path stored in the registry. A minimized window
 * is restored through the User32 imports declared here before it is brought forward.
 */
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace CLMESync.Services
{
    public static class WinAPIService
    {
        [DllImport("User32.dll")]
        private static extern bool SetForegroundWindow(System.IntPtr handle);

        [DllImport("User32.dll")]
        private static extern bool ShowWindow(System.IntPtr handle, int nCmdShow);

        [DllImport("User32.dll")]
        private static extern bool IsIconic(System.IntPtr handle);

        /// <summary>
        /// This is the ShowWindow command value that restores a minimized window to its previous
        /// size and position.
        /// </summary>
        private const int SW_RESTORE = 9;

        public static bool IsCLMERunning()
        {
            return GetCLMEProcess() != null;
        }

        public static Process GetCLMEProcess()
        {
            // Any exception while listing processes or reading their names yields null, which
            // LaunchCLME treats as not running.
            try
            {
                foreach (var prcs in Process.GetProcesses())
                {
                    // The process name is compared without its extension, as an exact,
                    // case-sensitive match, and the first match is returned.
                    if (prcs.ProcessName == "CLME20") return prcs;
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        public static void LaunchCLME()
        {
            try
            {
                Process process = GetCLMEProcess();
                if (process != null)
                {
                    BringToFront(process);
                }
                else
                {
                    // The stored AppPath is used, with the default install path as fallback. Older
                    // executable names in it are rewritten to CLME20.exe, and the program is
                    // started with the argument mydata.
                    Process.Start(RegistryService.GetStringValue(@"HKEY_CURRENT_USER\Software\TMS Explorer\Settings", "AppPath", @"C:\Program Files (x86)\CLM Explorer\CLME20.exe")
                        .Replace("CLME.exe", "CLME20.exe")
                        .Replace("CLME19.exe", "CLME20.exe"),
                        "mydata");
                }
            }
            catch (System.ComponentModel.Win32Exception ex)
            {
                // The program at AppPath could not be started: the user is told why.
                System.Windows.Forms.MessageBox.Show(ex.Message);
            }
            catch
            {
                return;
            }
        }

        public static void BringToFront(Process process)
        {
            System.IntPtr handle = process.MainWindowHandle;

            // Restores a minimized window first. MainWindowHandle is zero when the process has no
            // main window, and then the calls do nothing.
            if (IsIconic(handle)) ShowWindow(handle, SW_RESTORE);
            SetForegroundWindow(handle);
        }
    }
}
