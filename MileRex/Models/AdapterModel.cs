/*
 * Makes sure a network adapter named StringResource.AppDriverName exists. If no interface has that
 * exact name, CheckAdapter turns off WOW64 file-system redirection for the calling thread. It then
 * runs InfDefaultInstall.exe through cmd.exe on an .inf file in the working directory and records
 * in a static flag whether the installer exited with 0. Last, it starts the inherited process,
 * which runs tapctl.exe with "create --name" and that same name. DebugLogger forwards that
 * process's output and error lines to the class logger.
 */
using NLog;
using System;
using System.Diagnostics;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Windows;
using MileRex.Resource;

namespace MileRex.Models
{
    internal class AdapterModel : ProcessModelBase
    {
        private static Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The Windows folder; DriverInstall appends System32 to it to locate the installer.
        /// </summary>
        public static readonly string windowsPath = Environment.GetFolderPath(Environment.SpecialFolder.Windows);
        public static readonly string driverPath = @"C:/Path to/Driver.inf";

        const string _infFileName = "oem61.inf";

        /// <summary>
        /// Only DriverInstall writes this flag. If starting the installer throws, the flag keeps
        /// its previous value.
        /// </summary>
        public static bool driversInstalledSuccessfully = false;

        internal AdapterModel()
        {
            ProcessPath = "tapctl.exe";
            // The name given to the created adapter must equal the one CheckAdapter searches for,
            // or every call would try to install and create again.
            ProcessOptions = $"create --name {StringResource.AppDriverName}";
        }

        internal void CheckAdapter()
        {
            // The names must match exactly. When the adapter is already present, nothing runs and
            // the install flag is left untouched.
            if (!NetworkInterface.GetAllNetworkInterfaces().Any(o => o.Name == StringResource.AppDriverName))
            {
                // Redirection must be off before the install so that a 32-bit process on 64-bit
                // Windows resolves System32 to the native folder instead of SysWOW64.
                DisableWow64FsRedirection();
                DriverInstall();
                CreateAndStartProcess();
            }
        }

        [DllImport("Kernel32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        static extern bool Wow64DisableWow64FsRedirection(out IntPtr oldValue);

        internal override void DebugLogger()
        {
            Prc.ErrorDataReceived += (s, e) =>
            {
                _logger.Info(e.Data);
            };
            Prc.OutputDataReceived += (s, e) =>
            {
                _logger.Info(e.Data);
            };
        }

        static void DriverInstall()
        {
            Process driverInstallProcess = new Process();
            try
            {
                driverInstallProcess.StartInfo.UseShellExecute = false;
                driverInstallProcess.StartInfo.CreateNoWindow = true;
                driverInstallProcess.StartInfo.RedirectStandardOutput = true;
                driverInstallProcess.StartInfo.RedirectStandardError = true;
                driverInstallProcess.StartInfo.FileName = "cmd.exe";
                // The .inf path is WorkingDirecotory followed directly by the file name, so
                // WorkingDirecotory must end with a path separator.
                driverInstallProcess.StartInfo.Arguments = "/c " + $"{windowsPath}\\System32\\InfDefaultInstall.exe" + " \"" + $"{WorkingDirecotory}{_infFileName}";
                driverInstallProcess.Start();
                // This blocks the calling thread until the installer finishes, so ExitCode is
                // valid on the next line.
                driverInstallProcess.WaitForExit();
                if (driverInstallProcess.ExitCode == 0)
                {
                    driversInstalledSuccessfully = true;
                }
                else
                {
                    driversInstalledSuccessfully = false;
                }
            }
            catch (Exception e)
            {
                _logger.Info(e.Message);
            }
            finally
            {
                driverInstallProcess.Dispose();
            }
        }

        /// <summary>
        /// The returned previous state is discarded and never restored here, so redirection stays
        /// off for the rest of this thread's work.
        /// </summary>
        public static void DisableWow64FsRedirection()
        {
            IntPtr oldValue;
            Wow64DisableWow64FsRedirection(out oldValue);
        }
    }
}
