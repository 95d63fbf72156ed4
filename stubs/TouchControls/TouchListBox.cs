// Stand-in for mirabyte's Touch Controls (TouchListBox), a commercial library that no registry
// serves. Only the members the program uses; LicenseKey is kept and never checked.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace mirabyte.Mobile.TouchControls
{
    public delegate void ItemClickEventHandler(object sender, int selectedIndex);

    /// <summary>
    /// A list of rows, ItemHeight high each: icon, text and subtext, the selected row highlighted.
    /// A click on a row selects it and raises ItemClick with its index.
    /// </summary>
    public class TouchListBox : Control
    {
        private int m_selectedIndex;

        public TouchListBox()
        {
            Items = new List<TouchListItem>();
            Font = new Font(FontFamily.GenericSansSerif, 14F, FontStyle.Bold);
            // Takes no focus: the form's KeyDown gets the arrow keys and moves the selection.
            SetStyle(ControlStyles.Selectable, false);
        }

        public event ItemClickEventHandler ItemClick;

        public List<TouchListItem> Items { get; private set; }

        /// <summary>
        /// Kept inside the items.
        /// </summary>
        public int SelectedIndex
        {
            get { return m_selectedIndex; }
            set
            {
                m_selectedIndex = Math.Max(0, Math.Min(value, Items.Count - 1));
                Invalidate();
            }
        }

        public int ItemHeight { get; set; }
        public bool ShowIcons { get; set; }
        public bool ShowCategoryIcons { get; set; }
        public bool ShowSubText { get; set; }
        public Font SubTextFont { get; set; }
        public StringAlignment VerticalAlignment { get; set; }
        public string LicenseKey { get; set; }

        public void UpdateList()
        {
            Invalidate();
        }

        public void UpdateList(SlideAnimator.SlideDirection direction)
        {
            UpdateList();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            var index = e.Y / ItemHeight;
            if (index < Items.Count)
            {
                SelectedIndex = index;
                if (ItemClick != null)
                {
                    ItemClick(this, index);
                }
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            for (var i = 0; i < Items.Count; i++)
            {
                var item = Items[i];
                var top = i * ItemHeight;
                var selected = i == SelectedIndex;
                if (selected)
                {
                    e.Graphics.FillRectangle(SystemBrushes.Highlight, 0, top, Width, ItemHeight);
                }
                var left = 6;
                if (ShowIcons && item.ShowItemIcon && File.Exists(item.ItemIcon))
                {
                    using (var icon = Image.FromFile(item.ItemIcon))
                    {
                        e.Graphics.DrawImage(icon, left, top + (ItemHeight - icon.Height) / 2, icon.Width, icon.Height);
                        left += icon.Width + 6;
                    }
                }
                var showSubText = ShowSubText && !string.IsNullOrEmpty(item.SubText);
                var textHeight = e.Graphics.MeasureString(item.Text, Font).Height;
                var subTextHeight = showSubText ? e.Graphics.MeasureString(item.SubText, SubTextFont).Height : 0;
                // Near, Center and Far are 0, 1 and 2: none, half or all of the free height above.
                var y = top + (ItemHeight - textHeight - subTextHeight) * (int)VerticalAlignment / 2;
                var brush = selected ? SystemBrushes.HighlightText : new SolidBrush(ForeColor);
                e.Graphics.DrawString(item.Text, Font, brush, left, y);
                if (showSubText)
                {
                    e.Graphics.DrawString(item.SubText, SubTextFont, brush, left, y + textHeight);
                }
            }
        }
    }
}
