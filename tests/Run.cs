using System;
using System.Diagnostics;
using System.IO;

namespace Tests
{
    /// <summary>
    /// Runs a program under Mono as its user would, with its own HOME, so that its AppData and
    /// registry belong to the test.
    /// </summary>
    public static class Run
    {
        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "clme-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        public static Process Start(string home, string file, string args = "")
        {
            var info = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            info.EnvironmentVariables["HOME"] = home;
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(info);
        }

        public static string Wait(Process process, int seconds = 60)
        {
            var output = process.StandardOutput.ReadToEndAsync();
            var errors = process.StandardError.ReadToEndAsync();
            if (!process.WaitForExit(seconds * 1000)) process.Kill();
            return output.Result + errors.Result;
        }
    }
}
