/*
 * Holds one downloaded frame together with the page and frame index it belongs to; the
 * constructors alone set its properties, and the two-argument one gives index 0.
 */
using System.Drawing;
using Valritia.WindowsMobile.Framework;

namespace ValriTia.WindowsMobile.Framework
{
    /// <summary>
    /// One loaded frame of a page, kept in memory.
    /// </summary>
    public class ImageCache
    {
        public ImageCache(Image cachedImage, ImageTypes imageType) : this(cachedImage, imageType, 0)
        {
        }

        public ImageCache(Image cachedImage, ImageTypes imageType, int index)
        {
            CachedImage = cachedImage;
            ImageType = imageType;
            Index = index;
        }

        public Image CachedImage { get; private set; }
        public ImageTypes ImageType { get; private set; }
        public int Index { get; private set; }
    }
}
