/*
 * Starts an external updater that sits in the current directory, hidden and through the shell, and
 * passes it a language, the app folder, a URL and a file name.
 */
using NLog;
using MileRex.Properties;
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Http;

namespace MileRex.Models.Proccess
{
    /// <summary>
    /// Launches the separate updater next to the application and does not wait for it; false
    /// when it could not be started.
    /// </summary>
    internal class UpdatingModel
    {
        private static Logger _logger = LogManager.GetCurrentClassLogger();
        const string _processPath = "LorraTia.exe";
        internal bool CreateAndStartProcess(string url, string filename)
        {
            try
            {
                Process prc = new Process();

                string appDir = Directory.GetCurrentDirectory();

                prc.StartInfo.UseShellExecute = true;
                prc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                prc.StartInfo.CreateNoWindow = true;
                prc.EnableRaisingEvents = true;
                prc.StartInfo.WorkingDirectory = appDir;
                // Each of the three paths is wrapped in triple quotes. Double quotes are stripped
                // from url and filename first so they cannot end the wrapping early, and a null
                // value leaves the quotes empty.
                prc.StartInfo.Arguments = Settings.Default.Language + " " + "\"\"\"" + appDir + "\"\"\"" + "  " + "\"\"\"" + url?.Replace("\"", "") + "\"\"\"" + "   " + "\"\"\"" + filename?.Replace("\"", "") + "\"\"\"" +" ";
                // The path is the current directory joined with a forward slash, so the updater is
                // found only beside the working directory.
                prc.StartInfo.FileName = appDir + "/" + _processPath;
                return prc.Start();
            }
            catch (Exception e)
            {
                // Any failure, such as a missing executable, is logged at Info level and reported
                // as false.
                _logger.Info(e.Message);
                return false;
            }
        }

    }
}
