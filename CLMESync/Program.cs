/*
 * Ensures a single running instance with a machine-wide named mutex; a second start finds the
 * mutex held and exits without showing anything.
 */
using System;
using System.Net.Http;
using System.Net.NetworkInformation;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Threading;
using NLog;
using CLMESync.Properties;
using System.Timers;

namespace CLMESync
{
    static class Program
    {
        static Mutex mutex = new Mutex(true, "{b4416129-1c48-477b-bede-35e971bb5acd}");
        [STAThread]
        static void Main()
        {



            // A zero timeout checks without waiting: true when this process holds the mutex, false
            // when another instance does.
            if (mutex.WaitOne(TimeSpan.Zero, true))
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                Application.Run(new CustomApplicationContext());
                mutex.ReleaseMutex();
            }

        }

       
        
    }
}
