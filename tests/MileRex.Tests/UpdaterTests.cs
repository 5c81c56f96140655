/*
 * Runs LorraTia's update in a child process built from this same assembly. The test checks that
 * the zip is unpacked into subfolders of the app folder and that the exit code reports a failed
 * download.
 */
using LorraTia.Utils;
using LorraTia.ViewModels;
using System;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Threading;
using Xunit;

namespace MileRex.Tests
{
    /// <summary>
    /// LorraTia ends its process when the update is done, so each update runs in a child process
    /// started from this assembly's Main.
    /// </summary>
    public class UpdaterTests
    {
        /// <summary>
        /// The child's entry point. It fills LorraTia's Cache from the arguments and builds the
        /// view model that runs the update. The thread then sleeps, so the process ends only when
        /// the updater ends it.
        /// </summary>
        static void Main(string[] args)
        {
            Cache.AppDir = args[0];
            Cache.Url = args[1];
            Cache.ZipName = args[2];
            new MainWindowViewModel();
            Thread.Sleep(Timeout.Infinite);
        }

        static int Update(string appDir, string zip)
        {
            // The app folder, the zip as a file URI and the name update.zip are quoted, matching
            // the quoted arguments LorraTia's App strips.
            var info = new ProcessStartInfo("mono", $"\"{new Uri(typeof(UpdaterTests).Assembly.CodeBase).LocalPath}\" \"{appDir}\" \"{new Uri(zip).AbsoluteUri}\" update.zip") { UseShellExecute = false };
            // Gives the child the same temp folder as this process.
            info.EnvironmentVariables["TEMP"] = Path.GetTempPath();
            using (var updater = Process.Start(info))
            {
                updater.WaitForExit();
                return updater.ExitCode;
            }
        }

        [Fact]
        public void UpdateUnpacksIntoSubfoldersAndTellsAFailedDownload()
        {
            var appDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            var zip = appDir + ".zip";
            using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
            {
                // An explicit folder entry plus a file inside it, so unpacking must create
                // Resource before writing Connect.png.
                archive.CreateEntry("Resource/");
                using (var writer = new StreamWriter(archive.CreateEntry("Resource/Connect.png").Open()))
                    writer.Write("new");
            }

            // Exit code 0 after a good unpack; the missing zip gives 1.
            Assert.Equal(0, Update(appDir, zip));
            Assert.Equal("new", File.ReadAllText(Path.Combine(appDir, "Resource", "Connect.png")));
            Assert.Equal(1, Update(appDir, zip + ".missing"));
        }
    }
}
