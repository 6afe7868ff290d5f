/*
 * Shows a spinner with a caption and hides or shows it by swapping its outer class between
 * "loader-hide" and "loader-show". It starts hidden until something holding a reference to it
 * calls SetVisible.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using System.Threading.Tasks;

namespace GalteNo.Components
{
    public class Loading : ComponentBase
    {
        [Parameter]
        public string LoadingText { get; set; }
        private string _visibilityClass = "loader-hide";

        /// <summary>
        /// Called from outside this component's own event handling, so it calls StateHasChanged
        /// itself to render the new class. It completes at once and returns the flag it was given,
        /// so SetVisible(true) yields true.
        /// </summary>
        public Task<bool> SetVisible(bool visible)
        {
            if (visible)
            {
                _visibilityClass = "loader-show";
            }
            else
            {
                _visibilityClass = "loader-hide";
            }
            StateHasChanged();

            return Task.FromResult<bool>(visible);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Blazorise.Div>(0);
            builder.AddComponentParameter(1, "Class", _visibilityClass);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(containerBuilder =>
            {
                containerBuilder.OpenComponent<Blazorise.Div>(3);
                containerBuilder.AddComponentParameter(4, "Flex", Blazorise.Flex.Column.AlignItems.Center);
                containerBuilder.AddAttribute(5, "ChildContent", (RenderFragment)(flexBuilder =>
                {
                    // Fixed spinner markup inserted as raw HTML, with LoadingText shown below it.
                    flexBuilder.AddMarkupContent(6, "<div class=\"loader-1\"></div>");
                    flexBuilder.OpenComponent<Blazorise.Span>(7);
                    flexBuilder.AddComponentParameter(8, "TextColor", Blazorise.TextColor.Light);
                    flexBuilder.AddComponentParameter(9, "Style", "font-size: 10px;");
                    flexBuilder.AddAttribute(10, "ChildContent", (RenderFragment)(textBuilder => textBuilder.AddContent(11, LoadingText)));
                    flexBuilder.CloseComponent();
                }));
                containerBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
