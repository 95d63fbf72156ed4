using System.Drawing;
using System.Windows.Forms;

namespace ValriTia.WindowsMobile.Framework
{
    /// <summary>
    /// A loader: Image is a strip of frames side by side, shown one at a time.
    /// </summary>
    public class Animation : Control
    {
        private readonly Timer m_timer = new Timer();
        private int m_frameWidth;
        private int m_frame;

        public Animation()
        {
            // Takes no focus, so the arrow keys still reach the form while it shows.
            SetStyle(ControlStyles.Selectable, false);
            m_timer.Tick += (sender, e) =>
            {
                m_frame = (m_frame + 1) % (Image.Width / m_frameWidth);
                Invalidate();
            };
        }

        public Image Image { get; set; }

        /// <summary>
        /// Sizes the control to one frame, shows it above its siblings and steps to the next frame
        /// every interval milliseconds.
        /// </summary>
        public void StartAnimation(int frameWidth, int interval)
        {
            m_frameWidth = frameWidth;
            Size = new Size(frameWidth, Image.Height);
            Show();
            BringToFront();
            m_timer.Interval = interval;
            m_timer.Start();
        }

        public void StopAnimation()
        {
            m_timer.Stop();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawImage(Image, new Rectangle(0, 0, m_frameWidth, Image.Height),
                new Rectangle(m_frame * m_frameWidth, 0, m_frameWidth, Image.Height), GraphicsUnit.Pixel);
        }
    }
}
