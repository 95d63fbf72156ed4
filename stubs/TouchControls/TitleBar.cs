// Stand-in for mirabyte's Touch Controls (TitleBar), a commercial library that no registry
// serves. Only the members the program uses; the left button is never drawn.
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace mirabyte.Mobile.TouchControls
{
    /// <summary>
    /// A bar in BackColor with the title in ForeColor after SpaceLeft and an image button at its
    /// right edge, which raises RButtonMouseDown when pressed.
    /// </summary>
    public class TitleBar : Control
    {
        private bool m_rightButtonDown;

        public TitleBar()
        {
            Font = new Font(FontFamily.GenericSansSerif, 14F, FontStyle.Bold);
            SetStyle(ControlStyles.Selectable, false);
        }

        public delegate void OnRButtonMouseDown(MouseEventArgs e);

        public event OnRButtonMouseDown RButtonMouseDown;

        public string TitleText { get; set; }

        /// <summary>
        /// Path of the right button's image.
        /// </summary>
        public string RightButtonImage { get; set; }

        /// <summary>
        /// Path of the right button's image while it is pressed.
        /// </summary>
        public string RightButtonImageDown { get; set; }
        public bool RightButtonShow { get; set; }
        public bool LeftButtonShow { get; set; }
        public StringAlignment HorizontalAlignment { get; set; }
        public StringAlignment VerticalAlignment { get; set; }
        public int SpaceLeft { get; set; }

        private Rectangle RightButtonBounds
        {
            get { return new Rectangle(Width - Height, 0, Height, Height); }
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            if (RightButtonShow && RightButtonBounds.Contains(e.Location))
            {
                m_rightButtonDown = true;
                Refresh();
                if (RButtonMouseDown != null)
                {
                    RButtonMouseDown(e);
                }
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            m_rightButtonDown = false;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var textWidth = Width - SpaceLeft - (RightButtonShow ? Height : 0);
            using (var brush = new SolidBrush(ForeColor))
            using (var format = new StringFormat { Alignment = HorizontalAlignment, LineAlignment = VerticalAlignment })
            {
                e.Graphics.DrawString(TitleText, Font, brush, new RectangleF(SpaceLeft, 0, textWidth, Height), format);
            }
            var image = m_rightButtonDown ? RightButtonImageDown : RightButtonImage;
            if (RightButtonShow && File.Exists(image))
            {
                using (var bitmap = Image.FromFile(image))
                {
                    var bounds = RightButtonBounds;
                    e.Graphics.DrawImage(bitmap, bounds.X + (bounds.Width - bitmap.Width) / 2, (Height - bitmap.Height) / 2, bitmap.Width, bitmap.Height);
                }
            }
        }
    }
}
