using System;
using System.Windows.Forms;
using System.IO;
using System.Diagnostics;

namespace ClmeUpdater
{
    static class Program
    {
        static void Main(string[] args)
        {
            try
            {
                string CommonDir = AppDomain.CurrentDomain.BaseDirectory; // Stores dir of program being run.

                string[] BinFiles = Directory.GetFiles(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CLM Explorer", "Bin"));
                foreach (string file in BinFiles)
                {
                    if (file.ToLower().EndsWith(".new")) // Check each file with the new extension.
                    {
                        // The .new extension alone is stripped, so "CLMESync.exe.new" gives
                        // "CLMESync.exe", which is then matched below with a case-sensitive
                        // comparison.
                        string FileName = Path.GetFileNameWithoutExtension(file); // Get the file name without ext to compare with program name.
                        string BackupFilename = FileName + ".bak"; // The backup file name.
                        string dest = Path.Combine(CommonDir, FileName); // Path of the current program file.
                        string backupDest = Path.Combine(CommonDir, BackupFilename); // Path the current program file is moved to as a backup.

                        // Does the file to update match one of the programs?
                        if (FileName == "CLMESync.exe")
                        {
                            Process[] ProcessArray = Process.GetProcessesByName("CLMESync");
                            if (ProcessArray.Length > 0)
                            {
                                // Only the first process found is killed, and waiting up to 30
                                // seconds gives it time to release the executable before it is
                                // moved.
                                ProcessArray[0].Kill();
                                ProcessArray[0].WaitForExit(30000);
                            }
                        }
                        else if (FileName == "TMSSync.exe")
                        {
                            Process[] ProcessArray = Process.GetProcessesByName("TMSSync");
                            if (ProcessArray.Length > 0)
                            {
                                ProcessArray[0].Kill();
                                ProcessArray[0].WaitForExit(30000);
                            }
                        }
                        else if (FileName == "CLMLaunch.exe")
                        {
                            Process[] ProcessArray = Process.GetProcessesByName("CLMLaunch");
                            if (ProcessArray.Length > 0)
                            {
                                ProcessArray[0].Kill();
                                ProcessArray[0].WaitForExit(30000);
                            }
                        }

                        // File.Move throws if the target already exists, so the old backup is
                        // deleted first.
                        if (File.Exists(backupDest)) // The backup destination might already exist, but with an older version.
                        {
                            File.Delete(backupDest);
                        }
                        if (File.Exists(dest)) // The destitation file might exist in the program... if not, then this is a new install.
                        {
                            File.Move(dest, backupDest); // Rename the current version to the backup.
                        }
                        // Without an overwrite flag this throws if dest still exists, which is why
                        // it was moved aside above. The .new file stays in Bin.
                        File.Copy(file, dest);
                    }
                }
            }
            catch (Exception e)
            {
                // Any failure ends the whole loop, so files after it are not updated.
                System.Windows.Forms.MessageBox.Show(e.Message);
            }
        }

    }
}
