using GalteNo.Shared.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;

namespace GalteNo.Components
{
    /// <summary>
    /// Reports a horizontal swipe over its content: a touch that ends at least SwipeThreshold pixels to the side of
    /// where it started, and moved more sideways than up or down. A finger moving right reports LeftToRight, moving
    /// left RightToLeft.
    /// </summary>
    public partial class SwipeArea : ComponentBase
    {
        private const double SwipeThreshold = 50;

        [Parameter]
        public EventCallback<SwipeDirection> OnSwipe { get; set; }

        [Parameter]
        public RenderFragment? ChildContent { get; set; }

        private TouchPoint? _start;

        private void TouchStart(TouchEventArgs e)
        {
            _start = e.ChangedTouches?.FirstOrDefault() ?? e.Touches?.FirstOrDefault();
        }

        private async Task TouchEnd(TouchEventArgs e)
        {
            var end = e.ChangedTouches?.FirstOrDefault();
            if (_start is null || end is null)
                return;

            var dx = end.ClientX - _start.ClientX;
            var dy = end.ClientY - _start.ClientY;
            _start = null;

            if (Math.Abs(dx) < SwipeThreshold || Math.Abs(dx) <= Math.Abs(dy))
                return;

            await OnSwipe.InvokeAsync(dx > 0 ? SwipeDirection.LeftToRight : SwipeDirection.RightToLeft);
        }
    }
}
