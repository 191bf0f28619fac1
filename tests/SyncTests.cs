/*
 * Runs the sync executable under Mono with its own HOME and checks its effects from outside: lines
 * in its log, values in its registry file read through Run, local data files, and blobs in an
 * Azure Storage container. WhileRunning starts the process, runs a test's checks, and kills the
 * process if it is still alive, so each check polls with Run.Until while the background passes
 * catch up. Tests that touch the server first write an account and PIN with Account, then prepare
 * blobs through Run.DataContainer for the same pair before the process starts.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using Microsoft.WindowsAzure.Storage.Blob;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Tests
{
    /// <summary>
    /// CLMESync.exe under Xvfb against the stand-ins; each test has its own account on the sync API.
    /// </summary>
    public class SyncTests
    {
        static void Account(string home, string congid, string pin)
        {
            // Tests call this before WhileRunning, so the process finds the account, the PIN and
            // the enable flag when it starts.
            Run.SetRegistry(home, "SyncAccountID", congid);
            Run.SetRegistry(home, "SyncPIN", pin);
            Run.SetRegistry(home, "SyncDataEnabled", "1");
        }

        static void Delete(CloudBlobContainer container, string name)
        {
            // DeleteIfExists lets a test start with the blob absent whether or not an earlier run
            // left one behind.
            container.GetBlockBlobReference(name).DeleteIfExists();
        }

        static string Download(CloudBlobContainer container, string name)
        {
            var blob = container.GetBlockBlobReference(name);
            // Returning null for a missing blob lets polls compare against expected text without
            // throwing before the upload arrives.
            return blob.Exists() ? blob.DownloadText() : null;
        }

        /// <summary>
        /// Runs the checks while CLMESync.exe runs under that HOME, and ends it after them.
        /// </summary>
        static void WhileRunning(string home, Action<System.Diagnostics.Process> checks)
        {
            var sync = Run.Start(home, "mono", "CLMESync.exe");
            try
            {
                checks(sync);
            }
            finally
            {
                // HasExited is checked because the shutdown test makes the process exit on its
                // own; the kill also runs when a check throws, so no process outlives its test.
                if (!sync.HasExited) sync.Kill();
            }
        }

        [Fact]
        public void StartsLogsRegistersAndShutsDownOnRequest()
        {
            string home = Run.Home(out string clme);
            string log = Path.Combine(clme, "SyncLog.log");
            WhileRunning(home, sync =>
            {
                // Until returns false when it times out, so each poll is wrapped in Assert.True;
                // the ?? "" covers a log that does not exist yet.
                Assert.True(Run.Until(() => (Run.ReadOrNull(log) ?? "").Contains("Program started")));
                // Mono writes a registry change to its file a few seconds later.
                Assert.True(Run.Until(() => Run.GetRegistry(home, @"HKEY_CURRENT_USER\Software\Microsoft\Windows\CurrentVersion\Run", "CLMESync").EndsWith("CLMESync.exe")));

                // Setting SyncShutdown asks the running process to exit; it must do so within 45
                // seconds, reset the flag to "0" and log the request.
                Run.SetRegistry(home, "SyncShutdown", "1");
                Assert.True(sync.WaitForExit(45000));
                Assert.Equal("0", Run.GetRegistry(home, Run.Settings, "SyncShutdown"));
                Assert.Contains("Shutdown requested", File.ReadAllText(log));
            });
        }

        [Fact]
        public void PublishedFileIsDownloadedAndListedInUpdates()
        {
            string home = Run.Home(out string clme);
            WhileRunning(home, sync =>
            {
                // Once updates.txt lists Welcome.txt, the downloaded file must already be under
                // Gui.
                Assert.True(Run.Until(() => (Run.ReadOrNull(Path.Combine(clme, "updates.txt")) ?? "").Contains("Welcome.txt")));
                Assert.StartsWith("Welcome to the CLM Explorer", File.ReadAllText(Path.Combine(clme, "Gui", "Welcome.txt")));
            });
        }

        [Fact]
        public void DataIsUploadedAndServerChangesComeDown()
        {
            string home = Run.Home(out string clme);
            Account(home, "3003", "3333");
            var container = Run.DataContainer("3003", "3333");
            // Cong.dat exists only locally, so it must be uploaded; Students.dat must come down
            // over the local "old" text; and Empty.dat checks that a zero-length blob becomes an
            // empty file rather than a missing one.
            Delete(container, "Cong.dat");
            // A fresh Guid makes each run's content unique, so a match cannot come from an earlier
            // run.
            string serverStudents = "[STUDENTS]\r\n" + Guid.NewGuid() + "\r\n";
            container.GetBlockBlobReference("Students.dat").UploadText(serverStudents);
            container.GetBlockBlobReference("Empty.dat").UploadText("");
            string localCong = "[CONG]\r\n" + Guid.NewGuid() + "\r\n";
            File.WriteAllText(Path.Combine(clme, "Data", "Cong.dat"), localCong);
            File.WriteAllText(Path.Combine(clme, "Data", "Students.dat"), "[STUDENTS]\r\nold\r\n");

            WhileRunning(home, sync =>
            {
                Assert.True(Run.Until(() => Download(container, "Cong.dat") == localCong));
                Assert.True(Run.Until(() => Run.ReadOrNull(Path.Combine(clme, "Data", "Students.dat")) == serverStudents));
                Assert.True(Run.Until(() => Run.ReadOrNull(Path.Combine(clme, "Data", "Empty.dat")) == ""));
            });
        }

        [Fact]
        public void FailedListingUploadsNothingOverTheServer()
        {
            // With no account set, listing gives an empty sequence and records ConnectionError as
            // the status.
            Assert.Empty(CLMESync.AzureService.ListBlobs());
            Assert.Equal(CLMESync.SASSuccessCode.ConnectionError, CLMESync.AzureService.SuccessStatus);

            // The stand-in's SAS of 8008 reads and writes its container but may not list it.
            string home = Run.Home(out string clme);
            Account(home, "8008", "8888");
            var container = Run.DataContainer("8008", "8888");
            string serverStudents = "[STUDENTS]\r\n" + Guid.NewGuid() + "\r\n";
            container.GetBlockBlobReference("Students.dat").UploadText(serverStudents);
            // The local copy differs from the server's, and the server copy must still be
            // unchanged after the first pass.
            File.WriteAllText(Path.Combine(clme, "Data", "Students.dat"), "[STUDENTS]\r\nold\r\n");

            WhileRunning(home, sync =>
            {
                // updates.txt is written once the first pass is over.
                Assert.True(Run.Until(() => File.Exists(Path.Combine(clme, "updates.txt"))));
                Assert.Contains("Connection error listing blobs", File.ReadAllText(Path.Combine(clme, "SyncLog.log")));
                Assert.Equal(serverStudents, Download(container, "Students.dat"));
            });
        }

        [Fact]
        public void WrongPinClearsStoredPin()
        {
            string home = Run.Home(out string clme);
            Account(home, "4004", "0000");
            // SyncPrevPIN is set to the same wrong PIN; both values must be empty after the
            // credentials warning.
            Run.SetRegistry(home, "SyncPrevPIN", "0000");
            WhileRunning(home, sync =>
            {
                Assert.True(Run.Until(() => (Run.ReadOrNull(Path.Combine(clme, "SyncLog.log")) ?? "").Contains("WARN: Invalid credentials")));
                Assert.True(Run.Until(() => Run.GetRegistry(home, Run.Settings, "SyncPIN") == ""));
                Assert.Equal("", Run.GetRegistry(home, Run.Settings, "SyncPrevPIN"));
            });
        }

        [Fact]
        public void BlobsOutsideTheFolderOrFailingTheirHashAreNotKept()
        {
            string home = Run.Home(out string clme);
            Account(home, "5005", "5555");
            var container = Run.DataContainer("5005", "5555");
            // The blob name starts with "..|"; the log must report it as outside the folder, and
            // no Escape.dat may appear in the parent of the data folder.
            container.GetBlockBlobReference("..|Escape.dat").UploadText("outside");
            var bad = container.GetBlockBlobReference("Bad.dat");
            bad.UploadText("content");
            // After the upload, ContentMD5 is overwritten with a separate 16-byte value, the
            // length of an MD5 digest, and saved with SetProperties, so the stored hash no longer
            // comes from the content and Bad.dat must not be written locally.
            bad.Properties.ContentMD5 = Convert.ToBase64String(new byte[16]);
            bad.SetProperties();

            WhileRunning(home, sync =>
            {
                string log = Path.Combine(clme, "SyncLog.log");
                // The file checks follow the "Download incomplete" line, which is polled for
                // first.
                Assert.True(Run.Until(() => (Run.ReadOrNull(log) ?? "").Contains("Download incomplete")));
                Assert.Contains("Skipping blob outside container folder: ..|Escape.dat", File.ReadAllText(log));
                Assert.False(File.Exists(Path.Combine(clme, "Escape.dat")));
                Assert.False(File.Exists(Path.Combine(clme, "Data", "Bad.dat")));
            });
        }

        [Fact]
        public void UploadedStudentListIsPostedToTheWebApp()
        {
            string home = Run.Home(out string clme);
            Account(home, "7007", "7777");
            // Deleting the server copy makes the local file the one to upload.
            Delete(Run.DataContainer("7007", "7777"), "Students.dat");
            File.WriteAllText(Path.Combine(clme, "Data", "Students.dat"),
                "[FAMILIES]\r\n1|x\r\n[STUDENTS]\r\n11|a|b|c|d|Ann Lee|ann@example.org\r\n12|a|b|c|d|Bob Ray|bob@example.org\r\n");

            WhileRunning(home, sync =>
            {
                JArray users = null;
                // The assignment inside the lambda keeps the last polled array for the checks that
                // follow; each post's CongID is the account ID.
                Assert.True(Run.Until(() => (users = PostedUsers("7007")).Count == 2));
                Assert.Equal(new[] { "11 Ann Lee ann@example.org 7007", "12 Bob Ray bob@example.org 7007" },
                    users.Select(u => u["StudentID"] + " " + u["FullName"] + " " + u["Email"] + " " + u["CongID"]));
            });
        }

        static JArray PostedUsers(string congid)
        {
            // The web app's user list for one congregation is read with the program's AppSecret as
            // a bearer token; .Result blocks because the helper is synchronous.
            using (var client = new HttpClient())
            {
                client.DefaultRequestHeaders.Authorization = new System.Net.Http.Headers.AuthenticationHeaderValue("Bearer", CLMESync.Constants.AppSecret);
                return JArray.Parse(client.GetStringAsync("https://webapp.example/api/Users/" + congid).Result);
            }
        }

        /// <summary>
        /// The launcher's own lines, without the one that the started stand-in writes to the same pipe.
        /// </summary>
        static string Shown(string output)
        {
            // Splitting on newlines and trimming also drops carriage returns; blank lines and
            // lines with the CLME20 prefix are removed, and the rest are joined with spaces so
            // that two prints compare as one string.
            return string.Join(" ", output.Split('\n').Select(l => l.Trim()).Where(l => l.Length > 0 && !l.StartsWith("CLME20 stand-in")));
        }

        [Fact]
        public void BothLaunchersStartTheMainProgramWithMyData()
        {
            string home = Run.TempDir();
            // Both launchers must start the program set as AppPath under this HOME.
            Run.SetRegistry(home, "AppPath", Run.CLME20Path);
            try
            {
                // CLMESync's own copy, as the tray's double-click calls it.
                Run.KillCLME20();
                // Killing CLME20 first makes the first IsCLMERunning false; the one-second sleep
                // gives the launched process time to appear before the second check.
                Assert.Equal("False True", Shown(Run.CSharp(home, "print(CLMESync.Services.WinAPIService.IsCLMERunning()); CLMESync.Services.WinAPIService.LaunchCLME(); System.Threading.Thread.Sleep(1000); print(CLMESync.Services.WinAPIService.IsCLMERunning());", "CLMESync.exe")));
                // Single also requires exactly one CLME20 process, and its command line must end
                // with the mydata argument.
                Assert.EndsWith("CLME20.exe mydata", Run.CommandLine(System.Diagnostics.Process.GetProcessesByName("CLME20").Single()));

                // TMSSync's copy, through its example.
                Run.KillCLME20();
                // The example prints the running state before and after launching; Run.Wait gives
                // back its output once the process exits.
                Assert.Equal("CLME20 running: False CLME20 running: True", Shown(Run.Wait(Run.Start(home, "mono", "TMSSyncExample.exe"))));
                Assert.EndsWith("CLME20.exe mydata", Run.CommandLine(System.Diagnostics.Process.GetProcessesByName("CLME20").Single()));
            }
            finally
            {
                // Killing CLME20 in finally keeps a failed assertion from leaving it running for
                // other tests.
                Run.KillCLME20();
            }
        }
    }
}
