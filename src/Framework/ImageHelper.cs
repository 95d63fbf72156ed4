using System;
using System.Configuration;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using Valritia.WindowsMobile.Framework;

namespace ValriTia.WindowsMobile.Framework
{
    /// <summary>
    /// Loads one frame of a page from the radar image server, whose address is the appSetting
    /// ImageUrl ({0} the page's name, {1} the index).
    /// </summary>
    public class ImageHelper
    {
        public ImageHelper(int index, ImageTypes imageType)
        {
            Index = index;
            ImageType = imageType;
        }

        public int Index { get; private set; }
        public ImageTypes ImageType { get; private set; }

        /// <summary>
        /// The frame, or null on any failure (no server, an error status, data that is no image).
        /// </summary>
        public Image LoadImage()
        {
            try
            {
                var url = string.Format(ConfigurationManager.AppSettings["ImageUrl"], ImageType, Index);
                using (var client = new WebClient())
                using (var stream = new MemoryStream(client.DownloadData(url)))
                using (var image = Image.FromStream(stream))
                {
                    return new Bitmap(image);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Scales the image file in place, keeping its format.
        /// </summary>
        public static void Resize(string file, float scale)
        {
            Image resized;
            ImageFormat format;
            using (var image = Image.FromFile(file))
            {
                format = image.RawFormat;
                resized = new Bitmap(image, (image.Width * scale).ToInt(), (image.Height * scale).ToInt());
            }
            using (resized)
            {
                resized.Save(file, format);
            }
        }
    }
}
