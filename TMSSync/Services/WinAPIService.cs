/*
 * Finds a running process named CLME20 and brings its window forward, or starts the executable
 * when none runs. LaunchCLME calls GetCLMEProcess first: a match goes to BringToFront, otherwise
 * the path is read from the current user's registry and started with the argument "mydata".
 */
using System;
using System.Runtime.InteropServices;
using System.Diagnostics;
using CLMESync;

namespace TMSSync.Services
{
    public static class WinAPIService
    {
        // const
        private const int SW_RESTORE = 9;

        // Win32 API
        [DllImport("User32.dll")]
        static extern bool SetForegroundWindow(IntPtr handle);

        [DllImport("User32.dll")]
        static extern bool ShowWindow(IntPtr handle, int nCmdShow);

        [DllImport("User32.dll")]
        static extern bool IsIconic(IntPtr handle);   // Minimized

        public static bool IsCLMERunning()
        {
            return (GetCLMEProcess() != null);
        }

        public static Process GetCLMEProcess()
        {
            try
            {
                foreach (Process p in Process.GetProcesses())
                {
                    // ProcessName carries no .exe extension, and the comparison is exact and
                    // case-sensitive, so the first process named exactly CLME20 is returned.
                    if (p.ProcessName == "CLME20")
                        return p;
                }

                return null;

            }
            catch
            {
                // Any failure while listing processes is reported as if none were running.
                return null;
            }
        }

        /// <summary>
        /// False when the program could not be started or brought forward.
        /// </summary>
        public static bool LaunchCLME()
        {
            try
            {
                Process clme = GetCLMEProcess();

                if (clme != null)
                {
                    BringToFront(clme);
                    return true;
                }

                string appPath = RegistryService.GetStringValue(@"HKEY_CURRENT_USER\Software\TMS Explorer\Settings", "AppPath", @"C:\Program Files (x86)\CLM Explorer\CLME20.exe");

                // Stored paths ending in CLME.exe or CLME19.exe become CLME20.exe, and other names
                // pass through unchanged.
                appPath = appPath.Replace("CLME.exe", "CLME20.exe").Replace("CLME19.exe", "CLME20.exe");

                Process.Start(appPath, "mydata");
                return true;
            }
            catch
            {
                return false;
            }
        }

        public static void BringToFront(Process process)
        {
            IntPtr handle = process.MainWindowHandle;

            // A minimized window is restored first, since bringing it forward alone would leave it
            // minimized.
            if (IsIconic(handle)) ShowWindow(handle, SW_RESTORE);
            SetForegroundWindow(handle);
        }


    }
}
