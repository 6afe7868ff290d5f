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
        /// <summary>
        /// Static page with a single markup frame; there is no state, so it never needs to
        /// re-render.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<h3>Information</h3>");
        }
    }
}
