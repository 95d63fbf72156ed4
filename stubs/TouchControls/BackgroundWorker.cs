// Stand-in for OpenNETCF's BackgroundWorker (Smart Device Framework), which no registry serves.
// It hands the work on to the framework's System.ComponentModel.BackgroundWorker and raises
// RunWorkerCompleted on the owner's UI thread.
using System;
using System.Threading;
using System.Windows.Forms;

namespace OpenNETCF.ComponentModel
{
    public delegate void DoWorkEventHandler(object sender, DoWorkEventArgs e);

    public delegate void RunWorkerCompletedEventHandler(object sender, RunWorkerCompletedEventArgs e);

    public class DoWorkEventArgs : System.ComponentModel.DoWorkEventArgs
    {
        public DoWorkEventArgs(object argument) : base(argument)
        {
        }
    }

    public class RunWorkerCompletedEventArgs : System.ComponentModel.RunWorkerCompletedEventArgs
    {
        public RunWorkerCompletedEventArgs(object result, Exception error, bool cancelled) : base(result, error, cancelled)
        {
        }
    }

    /// <summary>
    /// Runs DoWork on a pool thread; IsBusy stays true until RunWorkerCompleted has run on the
    /// owner's thread.
    /// </summary>
    public class BackgroundWorker
    {
        private readonly System.ComponentModel.BackgroundWorker m_worker = new System.ComponentModel.BackgroundWorker();

        public BackgroundWorker(Control owner)
        {
            m_worker.DoWork += (sender, e) =>
            {
                if (DoWork != null)
                {
                    DoWork(this, new DoWorkEventArgs(e.Argument));
                }
            };
            m_worker.RunWorkerCompleted += (sender, e) =>
            {
                try
                {
                    owner.BeginInvoke(new Action(() =>
                    {
                        if (RunWorkerCompleted != null)
                        {
                            RunWorkerCompleted(this, new RunWorkerCompletedEventArgs(null, e.Error, e.Cancelled));
                        }
                        IsBusy = false;
                    }));
                }
                catch (InvalidOperationException)
                {
                    // The owner's window is gone: the program closed while the work ran.
                }
            };
        }

        public event DoWorkEventHandler DoWork;

        public event RunWorkerCompletedEventHandler RunWorkerCompleted;

        public bool IsBusy { get; private set; }

        public void RunWorkerAsync(object argument)
        {
            IsBusy = true;
            // Completion comes back through the owner, as on the device, and not through the
            // calling thread's SynchronizationContext.
            var context = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(null);
            m_worker.RunWorkerAsync(argument);
            SynchronizationContext.SetSynchronizationContext(context);
        }
    }
}
