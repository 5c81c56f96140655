using MileRex.Models;
using System.IO;

namespace MileRex.FileUtils
{
    /// <summary>
    /// Writes and removes files in the folder the tunnel program runs in.
    /// </summary>
    internal static class FileWriter
    {
        internal static void CreateFile(string name, string text)
        {
            File.WriteAllText(ProcessModelBase.WorkingDirecotory + name, text);
        }

        internal static void RemoveFile(string name)
        {
            File.Delete(ProcessModelBase.WorkingDirecotory + name);
        }
    }
}
