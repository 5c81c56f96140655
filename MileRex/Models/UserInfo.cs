/*
 * Holds the signed-in user's profile from JSON and produces an avatar image on demand. It
 * downloads the picture from the accounts base address followed by the sub value. On any failure
 * it instead draws a round badge holding the user's initials, taken from the nickname or the
 * email. GetShortName picks those initials, and ToBitmapImage turns the GDI+ drawing into a WPF
 * image.
 */
using Newtonsoft.Json;
using MileRex.Resource;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Media.Imaging;

namespace MileRex.Models
{
    internal class UserInfo
    {
        BitmapImage _userAvatar;

        [JsonProperty("nickname")]
        public string NickName { get; set; }

        [JsonProperty("region")]
        public string Region { get; set; }

        [JsonProperty("locale")]
        public string Local { get; set; }

        [JsonProperty("culture")]
        public string Culture { get; set; }

        [JsonProperty("sub")]
        public string Picture { get; set; }

        [JsonProperty("Email")]
        public string Email { get; set; }

        [JsonProperty("email_verified")]
        public string EmailVerified { get; set; }

        [JsonProperty("feature.vpn")]
        public string IsValid { get; set; }

        [JsonProperty("feature.vpn.expires")]
        public string Expires { get; set; }

        [JsonIgnore]
        public BitmapImage UserAvatar
        {
            get
            {
                // Only the first read does the work; the image, whether downloaded or drawn, is
                // reused after that.
                return _userAvatar ?? (_userAvatar = GetUserAvatar());
            }
        }

        BitmapImage GetUserAvatar()
        {
            using (WebClient client = new WebClient())
            {
                try
                {
                    using (MemoryStream stream = new MemoryStream(client.DownloadData(StringResource.Accounts + Picture)))
                    {
                        BitmapImage bitmap = new BitmapImage();
                        bitmap.BeginInit();
                        // OnLoad decodes the whole image during EndInit, so the stream can be
                        // disposed when the using block ends.
                        bitmap.CacheOption = BitmapCacheOption.OnLoad;
                        bitmap.StreamSource = stream;
                        bitmap.EndInit();
                        return bitmap;
                    }
                }
                catch
                {
                    // Any failure to download or decode lands here and is replaced by a generated
                    // avatar.
                    using (Bitmap bitmap = new Bitmap(256, 256, System.Drawing.Imaging.PixelFormat.Format32bppPArgb))
                    using (Graphics graphics = Graphics.FromImage(bitmap))
                    using (Brush brush = new SolidBrush(System.Drawing.ColorTranslator.FromHtml("#CCC6A471")))
                    using (Font drawFont = new Font(new FontFamily("Times New Roman"), 128, FontStyle.Regular, GraphicsUnit.Pixel))
                    {
                        // The nickname is used unless it is null or empty, in which case the email
                        // is used; either way it is upper-cased before the initials are taken.
                        var userName = (string.IsNullOrEmpty(NickName) ? Email : NickName).ToUpper();
                        var shortName = GetShortName(userName);

                        SizeF s = graphics.MeasureString(shortName, drawFont);

                        graphics.FillEllipse(brush, 0, 0, 256, 256);
                        graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                        // The text is centred horizontally by its measured width; the vertical
                        // offset is fixed at 56 pixels on the 256-pixel canvas.
                        graphics.DrawString(shortName, drawFont, Brushes.White, (256 - s.Width) / 2, 56);

                        return ToBitmapImage(bitmap);
                    }
                }
            }
        }

        /// <summary>
        /// Encodes the bitmap as PNG in memory, rewinds the stream and decodes it into a WPF image.
        /// OnLoad lets the stream be closed, and Freeze makes the image read-only and usable from
        /// other threads.
        /// </summary>
        BitmapImage ToBitmapImage(Bitmap bitmap)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                bitmap.Save(ms, System.Drawing.Imaging.ImageFormat.Png);
                ms.Position = 0;
                BitmapImage bitmapImage = new BitmapImage();
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = ms;
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapImage.EndInit();
                bitmapImage.Freeze();
                return bitmapImage;
            }
        }

        /// <summary>
        /// Takes the first letters of the first two words only when there are at least two words
        /// and every word is longer than one character; otherwise it returns the first two
        /// characters of the whole string. For example "RED FOX" gives "RF" and "WOLF" gives "WO".
        /// "RED  FOX" with a double space contains an empty word, so it gives "RE".
        /// </summary>
        string GetShortName(string name)
        {
            List<string> listWords = name.Split(' ').ToList();

            if (listWords.Count() <= 1 || !listWords.All((o) => o.Count() > 1))
                return new string(name.Take(2).ToArray());
            else
                return $"{GetChar(listWords[0])}{GetChar(listWords[1])}";
        }

        /// <summary>
        /// Expects a non-empty string; GetShortName calls it only on words longer than one
        /// character.
        /// </summary>
        char GetChar(string str)
        {
            return str.ToCharArray()[0];
        }
    }
}
