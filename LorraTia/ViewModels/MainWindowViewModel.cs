/*
 * Runs a one-shot update as soon as the view model is built. It downloads the archive at Cache.Url
 * into the temp folder and extracts its files under Cache.AppDir, then deletes the download and
 * ends the process. An exception raised in the download or extraction stops the work partway and
 * sets exit code 1; otherwise the code is 0.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Net;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows;
using LorraTia.Utils;
using File = System.IO.File;

namespace LorraTia.ViewModels
{
    class MainWindowViewModel : ViewModelBase
    {

        public MainWindowViewModel()
        {

            // Task.Run keeps the blocking download and extraction off the constructing thread, so
            // the constructor returns at once.
            Task.Run(async () =>
            {
                await StartUpdate();
            });
        }

        private async Task StartUpdate()
        {

            var destinationZipPath = Environment.ExpandEnvironmentVariables("%TEMP%") + "\\" + Cache.ZipName;
            int exitCode = 0;

            try
            {
                using (var webClient = new WebClient())
                {
                    webClient.DownloadFile(Cache.Url, destinationZipPath);

                    using (ZipArchive archive = ZipFile.OpenRead(destinationZipPath))
                    {
                        // The trailing separator keeps the prefix check below from accepting a
                        // sibling folder, e.g. AppDir "C:\App" must not match "C:\AppOld\x".
                        string baseDir = Path.GetFullPath(Cache.AppDir + "\\");
                        foreach (ZipArchiveEntry entry in archive.Entries)
                        {
                            // The low byte holds DOS attributes. An empty Name also marks a folder
                            // entry, since its full name ends in a slash.
                            FileAttributes attributes = (FileAttributes)(entry.ExternalAttributes & 0xFF);
                            bool isDirectory = attributes.HasFlag(FileAttributes.Directory) || entry.Name.Length == 0;
                            if (isDirectory == false)
                            {
                                string targetPath = Path.GetFullPath(Cache.AppDir + "\\" + entry.FullName);
                                // An entry whose resolved path leaves AppDir, such as "..\x.dll",
                                // is skipped rather than written.
                                if (!targetPath.StartsWith(baseDir, StringComparison.OrdinalIgnoreCase))
                                {
                                    continue;
                                }
                                // Parent folders are created because archives need not contain
                                // separate folder entries.
                                Directory.CreateDirectory(Path.GetDirectoryName(targetPath));
                                entry.ExtractToFile(targetPath, overwrite: true);

                            }
                        }

                        archive.Dispose();

                    }
                }

            }
            catch (Exception)
            {
                exitCode = 1;
            }
            finally
            {
                File.Delete(destinationZipPath);
                // Exit comes only after the temporary archive is deleted, on success and on
                // failure alike.
                Environment.Exit(exitCode);
            }
        }
    }
}
