/*
 * Base for wrappers that run one hidden child executable from the Data folder. A subclass sets
 * ProcessPath and ProcessOptions, CreateAndStartProcess launches the program, and Dispose releases
 * the process and clears both settings.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace MileRex.Models
{
    internal abstract class ProcessModelBase : IDisposable
    {
        internal readonly Process Prc = new Process();
        /// <summary>
        /// Captured once, when the type initializes, from the current directory at that moment; the
        /// trailing separator lets ProcessPath be added by plain concatenation.
        /// </summary>
        internal static readonly string WorkingDirecotory = Path.Combine(Directory.GetCurrentDirectory(), "Data\\");

        internal string ProcessPath { get; set; }
        internal string ProcessOptions { get; set; }

        internal void CreateAndStartProcess()
        {
            try
            {
                Prc.StartInfo.UseShellExecute = true;
                Prc.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
                Prc.StartInfo.CreateNoWindow = true;
                Prc.EnableRaisingEvents = true;
                Prc.StartInfo.WorkingDirectory = WorkingDirecotory;
                Prc.StartInfo.Arguments = ProcessOptions ?? "";
                Prc.StartInfo.FileName = WorkingDirecotory + ProcessPath;

                Prc.Start();
            }
            catch (Exception)
            {
                // A failed start disposes the object instead of throwing, so callers get no error
                // back.
                Dispose();
            }
        }

        public void Dispose()
        {
            Prc.Dispose();
            Prc.Close();

            this.ProcessPath = null;
            this.ProcessOptions = null;
        }

        internal abstract void DebugLogger();
        internal virtual void RemovePostStart()
        {
        }
    }
}
