// Stand-in for mirabyte's Touch Controls (TouchListItem), a commercial library that no registry
// serves. Only the members the program uses.
namespace mirabyte.Mobile.TouchControls
{
    /// <summary>
    /// One row of a TouchListBox.
    /// </summary>
    public class TouchListItem
    {
        public string Text { get; set; }
        public string SubText { get; set; }

        /// <summary>
        /// Path of the row's image file.
        /// </summary>
        public string ItemIcon { get; set; }
        public bool ShowItemIcon { get; set; }
        public object Tag { get; set; }
    }
}
