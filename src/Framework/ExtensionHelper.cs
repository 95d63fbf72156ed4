using System;

namespace ValriTia.WindowsMobile.Framework
{
    public static class ExtensionHelper
    {
        /// <summary>
        /// Rounds to the nearest int.
        /// </summary>
        public static int ToInt(this float value)
        {
            return (int)Math.Round(value);
        }
    }
}
