/*
 * Runs a copy of the updater from its own program folder under a fresh HOME and checks one swap: a
 * .new file in Bin under .config replaces the program file of the same name, and the old contents
 * are kept as .bak.
 */
using System.IO;
using Xunit;

namespace Tests
{
    public class UpdaterTests
    {
        [Fact]
        public void NewFileReplacesProgramAndOldOneIsKept()
        {
            string home = Run.TempDir(), programDir = Run.TempDir();
            string bin = Path.Combine(home, ".config", "CLM Explorer", "Bin");
            Directory.CreateDirectory(bin);
            File.WriteAllText(Path.Combine(bin, "Foo.exe.new"), "new");
            File.WriteAllText(Path.Combine(programDir, "Foo.exe"), "old");
            // The updater is copied next to Foo.exe, so the folder it runs from is the one it
            // updates.
            File.Copy("ClmeUpdater.exe", Path.Combine(programDir, "ClmeUpdater.exe"));

            var updater = Run.Start(home, "mono", Path.Combine(programDir, "ClmeUpdater.exe"));
            Run.Wait(updater);

            Assert.Equal(0, updater.ExitCode);
            Assert.Equal("new", File.ReadAllText(Path.Combine(programDir, "Foo.exe")));
            Assert.Equal("old", File.ReadAllText(Path.Combine(programDir, "Foo.exe.bak")));
        }
    }
}
