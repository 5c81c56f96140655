/*
 * Runs a VPN client executable with a configuration built from a template. The constructor fills
 * the template with server and certificate values and writes it to temp.ovpn. The inherited
 * CreateAndStartProcess then launches the client with that file, RemovePostStart deletes the file
 * afterwards, and Disconnect kills the client together with its child processes before disposing
 * the model.
 */
using NLog;
using MileRex.FileUtils;
using System;
using System.Diagnostics;
using System.Management;

namespace MileRex.Models
{
    internal class VpnModel : ProcessModelBase
    {
        private static Logger _logger = LogManager.GetCurrentClassLogger();
        internal VpnModel(Config config, JsonAdress adress, string sample)
        {
            ProcessPath = "raltetra.exe";
            // The server's Fqdn, not its Ip, fills the {ip} placeholder.
            FileWriter.CreateFile("temp.ovpn", GetConfig(sample, adress.Fqdn, adress.Port, config.Ca, config.Cert, config.Key, config.Tls));
            ProcessOptions = "--config temp.ovpn";
        }

        internal void Disconnect()
        {
            try
            {
                // Kills the whole tree by id; reading Prc.Id throws if the process never started,
                // which falls through to killing every process named raltetra.
                KillProcessAndChildrens(Prc.Id);
                return;
            }
            catch (Exception)
            {
                // Used when killing by id fails; a failure to kill any one of these processes is
                // ignored.
                foreach (Process item in Process.GetProcessesByName("raltetra"))
                {
                    try
                    {
                        item.Kill();
                    }
                    catch (Exception)
                    { }
                }
            }
            finally
            {
                // Runs on both paths, so the model is disposed after every disconnect attempt.
                Dispose();
            }
        }

        /// <summary>
        /// Kills the process with the given id, then asks WMI for processes whose parent is that id
        /// and recurses into each one, so the whole tree is removed depth-first. A process that is
        /// already gone makes GetProcessById throw ArgumentException, which is ignored; other
        /// errors go up to Disconnect's fallback.
        /// </summary>
        static void KillProcessAndChildrens(int pid)
        {
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("Select * From Win32_Process Where ParentProcessID=" + pid))
            using (ManagementObjectCollection moc = searcher.Get())
            {
                try
                {
                    Process proc = Process.GetProcessById(pid);
                    if (!proc.HasExited) proc.Kill();
                }
                catch (ArgumentException)
                {
                }

                if (moc != null)
                {
                    foreach (ManagementObject mo in moc)
                    {
                        KillProcessAndChildrens(Convert.ToInt32(mo["ProcessID"]));
                    }
                }
            }
        }

        internal override void DebugLogger()
        {
            // Each output or error line is logged at Info; the last event of a closed stream
            // carries null Data.
            Prc.ErrorDataReceived += (object s, DataReceivedEventArgs e) =>
            {
                _logger.Info(e.Data);
            };
            Prc.OutputDataReceived += (object s, DataReceivedEventArgs e) =>
            {
                _logger.Info(e.Data);
            };
        }

        internal override void RemovePostStart()
        {
            base.RemovePostStart();
            // Deletes the generated config file, which holds the key and certificates as plain
            // text.
            FileWriter.RemoveFile("temp.ovpn");
        }

        /// <summary>
        /// Each placeholder is replaced literally, and null values become empty. The last step puts
        /// dev-node and windows-driver lines before every opening &lt;ca&gt; tag; closing
        /// &lt;/ca&gt; tags do not match that text.
        /// </summary>
        string GetConfig(string sample, string ip, string port, string ca, string cert, string secret, string ta)
        {
            return sample
                .Replace("{ip}", ip ?? "")
                .Replace("{port}", port ?? "")
                .Replace("{ca}", ca ?? "")
                .Replace("{cert}", cert ?? "")
                .Replace("{secret}", secret ?? "")
                .Replace("{ta}", ta ?? "")
                .Replace("<ca>", "dev-node MileRex\nwindows-driver tap-windows6\n<ca>\n");
        }
    }
}
