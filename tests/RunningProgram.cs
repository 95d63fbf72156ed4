using System;
using System.Diagnostics;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ValriTia.WindowsMobile.Framework;
using ValriTia.WindowsMobile.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ValriTia.WindowsMobile.UI.Tests
{
    /// <summary>
    /// Starts the program through its entry point on a UI thread of its own, as run.sh does, and
    /// drives its window from the test.
    /// </summary>
    sealed class RunningProgram : IDisposable
    {
        private readonly Thread m_thread;

        public RunningProgram()
        {
            m_thread = new Thread(() => typeof(FormMain).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }));
            m_thread.SetApartmentState(ApartmentState.STA);
            m_thread.Start();
            WaitUntil(() => (Form = Application.OpenForms.OfType<FormMain>().FirstOrDefault()) != null && Get<string>("m_statusLabel") != null);
        }

        public FormMain Form { get; private set; }

        public int ThreadId
        {
            get { return m_thread.ManagedThreadId; }
        }

        public T Get<T>(string field)
        {
            return (T)typeof(FormMain).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Form);
        }

        /// <summary>
        /// Runs the action on the program's thread without the test's context, so that it sees the
        /// program's culture, as the program's own events do.
        /// </summary>
        public void Run(Action action)
        {
            using (ExecutionContext.SuppressFlow())
            {
                Form.Invoke(action);
            }
        }

        public void Raise(Control control, string onEvent, EventArgs e)
        {
            Run(() => typeof(Control).GetMethod(onEvent, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { e }));
        }

        public void Key(Keys key)
        {
            Raise(Form, "OnKeyDown", new KeyEventArgs(key));
        }

        public MenuItem MenuItem(string text)
        {
            return Form.Menu.MenuItems[1].MenuItems.Cast<MenuItem>().Single(i => i.Text == text);
        }

        public bool Ended()
        {
            return m_thread.Join(TimeSpan.FromSeconds(10));
        }

        public static void WaitUntil(Func<bool> condition)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                Assert.True(watch.Elapsed < TimeSpan.FromSeconds(20), "timed out");
                Thread.Sleep(50);
            }
        }

        public void Dispose()
        {
            if (m_thread.IsAlive)
            {
                Form.BeginInvoke(new Action(Form.Close));
            }
            m_thread.Join();
            // The closed form stays subscribed to the shared ResourceManager; the next one subscribes anew.
            typeof(ResourceManager).GetField("CultureChanged", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(ResourceManager.Instance, null);
        }
    }

    /// <summary>
    /// The image server stand-in on the port that App.config names, for as long as it is not disposed.
    /// </summary>
    sealed class ImageServerProcess : IDisposable
    {
        private readonly Process m_process = Process.Start(new ProcessStartInfo("mono", "ImageServer.exe 8080") { UseShellExecute = false, RedirectStandardOutput = true });

        public ImageServerProcess()
        {
            RunningProgram.WaitUntil(Listening);
        }

        private static bool Listening()
        {
            try
            {
                new TcpClient("localhost", 8080).Close();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        public void Dispose()
        {
            m_process.Kill();
            m_process.WaitForExit();
        }
    }
}
