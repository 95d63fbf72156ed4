/*
 * Starts the message loop on a FormMain that receives the command-line arguments.
 */
using System;
using System.Windows.Forms;

namespace ValriTia.WindowsMobile.UI
{
    static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            Application.Run(new FormMain { Args = args });
        }
    }
}
