using System.Drawing;

namespace MileRex.Utils
{
    /// <summary>
    /// The tray menu's images, read from Resource in the working folder as Tray reads its icon.
    /// </summary>
    internal static class ImageResourceUtils
    {
        public static Image GetBitmap(string name)
        {
            return new Bitmap($"Resource/{name}.png");
        }
    }
}
