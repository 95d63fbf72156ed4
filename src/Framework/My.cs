using System.Globalization;
using System.Threading;

namespace ValriTia.WindowsMobile.Framework
{
    public static class My
    {
        public static class Application
        {
            private static CultureInfo m_currentCulture = CultureInfo.CurrentUICulture;

            /// <summary>
            /// The culture of the UI thread and of every ResourceManager lookup. Setting it raises
            /// ResourceManager.Instance.CultureChanged.
            /// </summary>
            public static CultureInfo CurrentCulture
            {
                get { return m_currentCulture; }
                set
                {
                    m_currentCulture = value;
                    Thread.CurrentThread.CurrentCulture = value;
                    Thread.CurrentThread.CurrentUICulture = value;
                    ResourceManager.Instance.OnCultureChanged();
                }
            }

            /// <summary>
            /// Starts as nl-NL, the language of the neutral string table.
            /// </summary>
            public static CultureInfo DefaultCulture { get; set; } = new CultureInfo("nl-NL");

            public static string GetResourceString(string name)
            {
                return ResourceManager.Instance.GetString(name);
            }
        }

        public static class Screen
        {
            public static int Width
            {
                get { return System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width; }
            }

            public static int Height
            {
                get { return System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height; }
            }

            /// <summary>
            /// The layout constants are for a 640 pixels high screen, where this is 1.
            /// </summary>
            public static float HeightScaleFactor
            {
                get { return 640f / Height; }
            }
        }
    }
}
