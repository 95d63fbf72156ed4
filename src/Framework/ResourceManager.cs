using System;
using System.Reflection;

namespace ValriTia.WindowsMobile.Framework
{
    /// <summary>
    /// Reads the strings of CallingAssembly's table "&lt;assembly name&gt;.Resources.Resources" in the
    /// culture last set through My.Application.CurrentCulture, on any thread.
    /// </summary>
    public class ResourceManager
    {
        private Assembly m_callingAssembly;
        private System.Resources.ResourceManager m_resources;

        public static ResourceManager Instance { get; } = new ResourceManager();

        /// <summary>
        /// Raised by My.Application when its CurrentCulture is set.
        /// </summary>
        public event EventHandler CultureChanged;

        public Assembly CallingAssembly
        {
            get { return m_callingAssembly; }
            set
            {
                if (value != m_callingAssembly)
                {
                    m_callingAssembly = value;
                    m_resources = new System.Resources.ResourceManager(value.GetName().Name + ".Resources.Resources", value);
                }
            }
        }

        /// <summary>
        /// The string of that name, falling back to the neutral table; null when there is none.
        /// </summary>
        public string GetString(string name)
        {
            return m_resources.GetString(name, My.Application.CurrentCulture);
        }

        internal void OnCultureChanged()
        {
            if (CultureChanged != null)
            {
                CultureChanged(this, EventArgs.Empty);
            }
        }
    }
}
