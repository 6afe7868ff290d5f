using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using GalteNo.Repositories.Contracts;
using GalteNo.Shared.Services.Contracts;

namespace GalteNo.Components.Pages
{
    [Route("/information")]
    public class Information : ComponentBase
    {
        [Inject] protected ICustomNavigationManager Navigation { get; set; }

        private async Task BackButtonPressed()
        {
            await Navigation.NavigateTo("/login");
        }

        /// <summary>
        /// Static page with the back bar and a single markup frame; there is no state, so it never
        /// needs to re-render.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<InfoBar>(1);
            builder.AddComponentParameter(2, "IsBackButtonVisible", true);
            builder.AddComponentParameter(3, "OnBackButtonPressed", EventCallback.Factory.Create(this, BackButtonPressed));
            builder.CloseComponent();
            builder.AddMarkupContent(4, "<h3>Information</h3>");
        }
    }
}
