/*
 * Blazor page at /logout that, once initialized, signs the user out through the external
 * authentication state provider and then navigates to /login, showing a loader in the meantime.
 */
using GalteNo.Auth.Providers;
using GalteNo.Shared.Services.Contracts;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;

namespace GalteNo.Components.Pages
{
    [Route("/logout")]
    public class Logout : ComponentBase
    {
        [Inject]
        protected AuthenticationStateProvider AuthenticationStateProvider { get; set; }

        [Inject]
        protected ICustomNavigationManager Navigation { get; set; }

        /// <summary>
        /// The cast throws InvalidCastException unless the injected provider is an
        /// ExternalAuthStateProvider.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            ((ExternalAuthStateProvider)AuthenticationStateProvider).Logout();
            await Navigation.NavigateTo("/login");
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // This markup renders while OnInitializedAsync awaits the navigation.
            builder.AddMarkupContent(0, "<div class=\"loader loader-bouncing\"><span>Redirecting...</span></div>");
        }
    }
}
