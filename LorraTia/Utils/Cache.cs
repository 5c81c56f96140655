/*
 * Static settings that MainWindowViewModel reads to download and extract an archive.
 */
using System.IO.Compression;

namespace LorraTia.Utils
{
    static class Cache
    {


        public static string ZipName;
        public static string AppDir;
        public static string Url;



    }
}
