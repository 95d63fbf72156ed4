/*
 * Adds an Invoke extension that runs an Action through Control.Invoke and silently discards any
 * exception raised.
 */
using System;
using System.Windows.Forms;

namespace ValriTia.WindowsMobile.UI
{
    public static class ControlExtensions
    {
        public static void Invoke(this Control Control, Action Action)
        {
            try
            {
                Control.Invoke(Action);
            }
            catch(Exception) { }
        }
    }
}
