// Stand-in for mirabyte's Touch Controls (SlideAnimator), a commercial library that no registry
// serves. The stand-in does not animate: TouchListBox.UpdateList only redraws.
namespace mirabyte.Mobile.TouchControls
{
    public class SlideAnimator
    {
        public enum SlideDirection
        {
            Left,
            Right,
        }
    }
}
