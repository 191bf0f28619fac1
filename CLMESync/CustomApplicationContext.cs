/*
 * Runs the program as a tray icon driven by a 30 second timer. The constructor registers the
 * executable to start at logon, resets the shutdown flag, shows the icon and runs the first tick
 * at once. Each tick checks the registry for a shutdown request, then syncs on every tick while
 * CLME runs and on every 20th tick otherwise. After a sync it writes the updates.txt marker, posts
 * the student list when it changed, and sets the icon and tooltip from the sync result. The timer
 * is switched off during a sync and back on in finally, so a long sync never overlaps the next
 * tick.
 */
using Microsoft.Win32;
using System;
using System.Drawing;
using System.IO;
using System.Timers;
using System.Windows.Forms;
using CLMESync.Properties;
using CLMESync.Services;
using Newtonsoft.Json;

namespace CLMESync
{
    public class CustomApplicationContext : ApplicationContext
    {
        private const string TRAY_MSG_UP_TO_DATE = "Up to date";
        private const string TRAY_MSG_UPDATES_AVAILABLE = "Updates available";
        private const string TRAY_MSG_INVALID_CREDENTIALS = "Invalid sync credentials";
        private const string TRAY_MSG_CONNECTION_ERROR = "Could not connect";
        private NotifyIcon notifyIcon;
        /// <summary>
        /// 30000 ms is 30 s, so with CLME closed a sync runs once every 20 ticks, that is every 10
        /// minutes.
        /// </summary>
        private const int TIMER_INTERVAL = 30000;
        private int tickCounter = 0; // sync files every 20 iterations of inspection only
        private System.Timers.Timer timer;
        private const string prevMD5Hash = null;

        public CustomApplicationContext()
        {
            // A value under the Run key makes Windows start this executable at each logon of the
            // current user.
            RegistryService.SetStringValue(@"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Run", "CLMESync", System.Reflection.Assembly.GetEntryAssembly().Location);
            // Clears any leftover shutdown request, or the first tick would close the new instance
            // straight away.
            RegistryService.SetStringValue(@"HKEY_CURRENT_USER\Software\TMS Explorer\Settings", "SyncShutdown", "0");
            Globals.Logger.Info("");
            Globals.Logger.Info("Program started");

            notifyIcon = new NotifyIcon();
            notifyIcon.Icon = Resources.AppIcon;
            notifyIcon.Visible = true;
            notifyIcon.Text = TRAY_MSG_UP_TO_DATE;
            notifyIcon.DoubleClick += NotifyIcon_DoubleClick;

            timer = new System.Timers.Timer(TIMER_INTERVAL);
            timer.Elapsed += Timer_Elapsed;
            timer.Enabled = true;
            // The first tick runs now instead of after 30 s; tickCounter becomes 1 and 1 % 20 is
            // 1, so it syncs even with CLME closed.
            Timer_Elapsed(null,null);
        }


        private void NotifyIcon_DoubleClick(object sender, EventArgs e)
        {
            WinAPIService.LaunchCLME();

        }

        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            try
            {
                // Shutdown check:
                if(RegistryService.GetStringValue(@"HKEY_CURRENT_USER\Software\TMS Explorer\Settings", "SyncShutdown", "0") == "1")
                {
                    Globals.Logger.Info("Shutdown requested");
                    // The flag is reset before exiting so the next start does not shut down at
                    // once.
                    RegistryService.SetStringValue(@"HKEY_CURRENT_USER\Software\TMS Explorer\Settings", "SyncShutdown", "0");
                    Exit(null, null);
                    return;
                }

                tickCounter++;
                // With CLME closed, only ticks 1, 21, 41 and so on go on to sync; the early return
                // still passes through finally, which re-enables the timer.
                if(!WinAPIService.IsCLMERunning())
                {
                    // only sync files every 20 iterations of inspection:
                    if (tickCounter % 20 != 1) return;
                }
                
                // System.Timers raises Elapsed on pool threads, so without this a sync longer than
                // 30 s would start a second one alongside it.
                timer.Enabled = false;
                SyncEngine.Sync();
                if (SyncEngine.ModifiedFlag.IsChanged) WriteMarkerFile(SyncEngine.ModifiedFlag);
                if (SyncEngine.StudentsDidChange) PostStudents();
                
                // Order sets priority: a credentials error beats a connection error, which beats a
                // pending marker file; only when all three are clear does it show up to date.
                if(SyncEngine.SuccessStatus == SASSuccessCode.InvalidCredentials)
                {
                    notifyIcon.Icon = Resources.AppIcon_Warning;
                    notifyIcon.Text = TRAY_MSG_INVALID_CREDENTIALS;
                }
                else if (SyncEngine.SuccessStatus == SASSuccessCode.ConnectionError)
                {
                    notifyIcon.Icon = Resources.AppIcon_Warning;
                    notifyIcon.Text = TRAY_MSG_CONNECTION_ERROR;
                }
                else if(MarkerFileExists())
                {
                    // The marker file is only ever written here, never deleted, so the warning
                    // stays until something else removes updates.txt.
                    notifyIcon.Icon = Resources.AppIcon_Warning;
                    notifyIcon.Text = TRAY_MSG_UPDATES_AVAILABLE;
                } else
                {
                    notifyIcon.Icon = Resources.AppIcon;
                    notifyIcon.Text = TRAY_MSG_UP_TO_DATE;
                }
            }
            catch (Exception ex)
            {
                Globals.Logger.Error(ex);
                Console.WriteLine(ex.Message);
            } finally
            {
                timer.Enabled = true;
            }
        }

        /// <summary>
        /// Any error reading the folder counts as no marker, which shows up to date.
        /// </summary>
        private bool MarkerFileExists()
        {
            try {
                string markerFile = Path.Combine(Globals.RootFolderCLME, "updates.txt");
                if(File.Exists(markerFile))
                {
                    return true;
                } else
                {
                    return false;
                }
            } catch (Exception ex)
            {
                Globals.Logger.Error(ex);
                return false;
            }
            
        }

        private void WriteMarkerFile(ModifiedFlag modifiedFlag)
        {
            try
            {
                if (modifiedFlag.IsChanged)
                {
                    var filePath = Path.Combine(Globals.RootFolderCLME, "updates.txt");

                    // WriteAllText replaces any earlier marker content with the current file list
                    // and creates the file when absent.
                    File.WriteAllText(filePath, modifiedFlag.FileList);

                }
            }
            catch(Exception ex)
            {
                Globals.Logger.Error(ex);
            }
            
        }
        /// <summary>
        /// Posts the [STUDENTS] section of the uploaded Students.dat to the web app. The flag is
        /// cleared only when the post succeeds, so the next pass tries a failed post again.
        /// </summary>
        private void PostStudents()
        {
            try
            {
                // A null result from the parser makes the ForEach below throw; the catch logs it
                // and StudentsDidChange stays set.
                var users = DatFileParserService.ParseStudentsDAT(File.ReadAllText(Path.Combine(Globals.RootFolderCLME, "Data", "Students.dat")));
                // Each user is stamped with the sync's congregation ID, since the parser leaves
                // CongID empty.
                users.ForEach(x => x.CongID = SyncEngine.CongID);
                if (WebAPIService.Instance.PostUsersJson(Constants.AppSecret, JsonConvert.SerializeObject(users)))
                    SyncEngine.StudentsDidChange = false;
                else
                    Globals.Logger.Error("Failed to post the student list");
            }
            catch (Exception ex)
            {
                Globals.Logger.Error(ex);
            }
        }

        void Exit(object sender, EventArgs e)
        {
            // Hide tray icon, otherwise it will remain shown until user mouses over it
            notifyIcon.Visible = false;

            // Environment.Exit ends the process directly instead of returning from
            // Application.Run.
            Environment.Exit(0);
        }

    }
}
