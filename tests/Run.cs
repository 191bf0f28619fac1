using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using Microsoft.WindowsAzure.Storage.Blob;
using Newtonsoft.Json.Linq;

namespace Tests
{
    /// <summary>
    /// Runs the programs under Mono as their user would, each with its own HOME, so that its AppData
    /// and registry belong to the test. The stand-ins of stubs/start must be running.
    /// </summary>
    public static class Run
    {
        public const string Settings = @"HKEY_CURRENT_USER\Software\TMS Explorer\Settings";

        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "clme-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>
        /// A HOME whose CLM Explorer folder and subfolders exist, as the main program's installation
        /// leaves them.
        /// </summary>
        public static string Home(out string clme)
        {
            string home = TempDir();
            clme = Path.Combine(home, ".config", "CLM Explorer");
            foreach (string sub in new[] { "Bin", "Gui", "Schedule", "Songs", "Studies", "Templates", "Data" })
                Directory.CreateDirectory(Path.Combine(clme, sub));
            return home;
        }

        public static Process Start(string home, string file, string args = "")
        {
            var info = new ProcessStartInfo(file, args) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true };
            info.EnvironmentVariables["HOME"] = home;
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            return Process.Start(info);
        }

        /// <summary>
        /// Collects the output line by line: a program that the process started may keep its pipes
        /// open after it ends.
        /// </summary>
        public static string Wait(Process process, int seconds = 60)
        {
            var output = new StringBuilder();
            DataReceivedEventHandler add = (sender, e) => { if (e.Data != null) lock (output) output.AppendLine(e.Data); };
            process.OutputDataReceived += add;
            process.ErrorDataReceived += add;
            process.BeginOutputReadLine();
            process.BeginErrorReadLine();
            if (!process.WaitForExit(seconds * 1000)) process.Kill();
            Thread.Sleep(300);
            lock (output) return output.ToString();
        }

        /// <summary>
        /// Runs C# in Mono's csharp shell under that HOME, as a user sets the registry.
        /// </summary>
        public static string CSharp(string home, string code, string reference = null)
        {
            string args = (reference == null ? "" : "-r:" + Path.GetFullPath(reference) + " ") + "-e '" + code + "'";
            return Wait(Start(home, "csharp", args)).Trim();
        }

        public static void SetRegistry(string home, string name, string value)
        {
            CSharp(home, "Microsoft.Win32.Registry.SetValue(@\"" + Settings + "\", \"" + name + "\", \"" + value + "\");");
        }

        public static string GetRegistry(string home, string key, string name)
        {
            return CSharp(home, "print(Microsoft.Win32.Registry.GetValue(@\"" + key + "\", \"" + name + "\", \"(none)\"));");
        }

        public static bool Until(Func<bool> condition, int seconds = 60)
        {
            for (var end = DateTime.Now.AddSeconds(seconds); DateTime.Now < end; Thread.Sleep(500))
                if (condition()) return true;
            return condition();
        }

        public static string ReadOrNull(string path)
        {
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }

        /// <summary>
        /// The account's data container, through the SAS that the sync API stand-in hands out.
        /// </summary>
        public static CloudBlobContainer DataContainer(string congid, string pin)
        {
            string json = "{ \"congid\":\"" + congid + "\", \"nodata\":false, \"pin\":\"" + pin + "\" }";
            using (var client = new HttpClient())
            {
                var response = client.PostAsync("https://sync-api.example/api/Sync", new StringContent(json, Encoding.UTF8, "application/json")).Result;
                return new CloudBlobContainer(new Uri((string)JObject.Parse(response.Content.ReadAsStringAsync().Result)["sasData"]));
            }
        }

        public static void KillCLME20()
        {
            foreach (var process in Process.GetProcessesByName("CLME20")) process.Kill();
            Until(() => Process.GetProcessesByName("CLME20").Length == 0, 10);
        }

        public static string CLME20Path
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory;
                while (!File.Exists(Path.Combine(dir, "CLMESuite.slnx"))) dir = Path.GetDirectoryName(dir);
                return Path.Combine(dir, "stubs", "bin", "CLME20.exe");
            }
        }

        public static string CommandLine(Process process)
        {
            return File.ReadAllText("/proc/" + process.Id + "/cmdline").Replace('\0', ' ').Trim();
        }
    }
}
