/*
 * Wraps every routed page in a Blazorise layout whose content sits inside an ErrorBoundary, and
 * blocks in-app navigation while PreventNavigation is set. On initialization and on each parameter
 * change, the cascaded authentication state is awaited to fill Username. On initialization the
 * layout also passes itself to the injected navigation manager. Parameter changes call Recover on
 * the captured boundary, so a page that threw can render again after the next navigation. The
 * boundary's error view offers a button that casts the authentication provider to
 * ExternalAuthStateProvider and logs out, and RedirectToLogin shows a loader while asking the
 * navigation manager for the login page.
 */
using GalteNo.Models.Entities;
using GalteNo.Repositories.Contracts;
using GalteNo.Shared.Services.Contracts;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Security.Claims;
using System.Threading.Tasks;

namespace GalteNo.Components.Layout
{
    public class MainLayout : LayoutComponentBase
    {
        private bool _drawerOpen = true;
        [CascadingParameter] private Task<AuthenticationState>? _authenticationStateTask { get; set; }

        [Inject] protected AuthenticationStateProvider AuthenticationStateProvider { get; set; }
        [Inject] protected ICustomNavigationManager Navigation { get; set; }
        [Inject] protected IMessageNotificationService NotificationService { get; set; }
        [Inject] IRepository<InitialDataModel> _initialDataRepository { get; set; }
        [Inject] protected IGlobalDataService DataTransferService { get; set; }

        protected string? Username { get; set; }

        /// <summary>
        /// Read by BeforeInternalNavigation each time the router is about to change location within
        /// the app; while it is true, in-app links and NavigateTo calls are cancelled. Navigations
        /// that leave the app do not pass through OnBeforeInternalNavigation.
        /// </summary>
        public bool PreventNavigation;
        /// <summary>
        /// Filled by the reference capture in BuildRenderTree, so it is null until the first render
        /// completes; the null-conditional call in OnParametersSetAsync relies on that.
        /// </summary>
        private Microsoft.AspNetCore.Components.Web.ErrorBoundary? errorBoundary;

        private void BeforeInternalNavigation(LocationChangingContext context)
        {
            if (PreventNavigation)
            {
                context.PreventNavigation();
            }
        }

        protected void DrawerToggle()
        {
            _drawerOpen = !_drawerOpen;
        }

        async Task ReturnToLogin()
        {

            // The cast throws InvalidCastException if the registered provider is of any other
            // type, so this button works only when the external provider is the registered one.
            GalteNo.Auth.Providers.ExternalAuthStateProvider? sp = (GalteNo.Auth.Providers.ExternalAuthStateProvider)AuthenticationStateProvider;

            sp.Logout();
        }

        protected override async Task OnInitializedAsync()
        {
            // A null cascade, a null state or an unauthenticated identity each leave Username
            // null.
            ClaimsPrincipal? state = _authenticationStateTask is null ? null : (await _authenticationStateTask)?.User;

            if (state?.Identity?.IsAuthenticated is true)
            {
                Username = state.Identity.Name;
            }
            else
            {
                Username = null;
            }

            // Runs after Username is resolved and only once per layout instance, because
            // OnInitializedAsync is not repeated when the routed page changes.
            Navigation.Initialize(this);
        }

        protected override async Task OnParametersSetAsync()
        {
            // The layout receives new parameters whenever Body changes, so recovering here clears
            // a caught exception when the user navigates, and the next render shows the page
            // content instead of the error view.
            errorBoundary?.Recover();

            ClaimsPrincipal? state = _authenticationStateTask is null ? null : (await _authenticationStateTask)?.User;

            if (state?.Identity?.IsAuthenticated is true)
            {
                Username = state.Identity?.Name;
            }
            else
            {
                Username = null;
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Sequence numbers in this method are literals and must stay fixed per source
            // position; the renderer matches frames between renders by them, so computing them at
            // runtime or reusing one in the same builder breaks diffing.
            builder.OpenComponent<NavigationLock>(0);
            builder.AddComponentParameter(1, "OnBeforeInternalNavigation", EventCallback.Factory.Create<LocationChangingContext>(this, BeforeInternalNavigation));
            builder.CloseComponent();
            builder.AddMarkupContent(2, "\n");

            builder.OpenComponent<Blazorise.Layout>(3);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(outerLayoutBuilder =>
            {
                outerLayoutBuilder.OpenComponent<Blazorise.Layout>(5);
                outerLayoutBuilder.AddComponentParameter(6, "Background", Blazorise.Background.Light);
                outerLayoutBuilder.AddComponentParameter(7, "Class", "content-layout__container");
                outerLayoutBuilder.AddAttribute(8, "ChildContent", (RenderFragment)(layoutBuilder =>
                {
                    layoutBuilder.OpenComponent<Blazorise.LayoutContent>(9);
                    layoutBuilder.AddAttribute(10, "ChildContent", (RenderFragment)(contentBuilder =>
                    {
                        contentBuilder.OpenComponent<Microsoft.AspNetCore.Components.Web.ErrorBoundary>(11);
                        contentBuilder.AddAttribute(12, "ChildContent", (RenderFragment)(bodyBuilder =>
                        {
                            bodyBuilder.AddContent(13, Body);
                        }));
                        contentBuilder.AddAttribute(14, "ErrorContent", (RenderFragment<Exception>)(exception => errorBuilder =>
                        {
                            errorBuilder.OpenElement(15, "p");
                            errorBuilder.AddAttribute(16, "class", "errorUI");
                            errorBuilder.AddAttribute(17, "b-bq4kfir4m2");
                            errorBuilder.AddContent(18, StringResources.sUnexpectedError);
                            errorBuilder.CloseElement();
                            errorBuilder.AddMarkupContent(19, "\n                        ");

                            errorBuilder.OpenComponent<Blazorise.Button>(20);
                            errorBuilder.AddComponentParameter(21, "Color", Blazorise.Color.Primary);
                            errorBuilder.AddComponentParameter(22, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ReturnToLogin));
                            errorBuilder.AddComponentParameter(23, "Style", "margin-top:10px");
                            errorBuilder.AddAttribute(24, "ChildContent", (RenderFragment)(buttonBuilder =>
                            {
                                buttonBuilder.AddContent(25, StringResources.sReturnToLogin);
                            }));
                            errorBuilder.CloseComponent();
                        }));
                        contentBuilder.AddComponentReferenceCapture(26, reference => errorBoundary = (Microsoft.AspNetCore.Components.Web.ErrorBoundary)reference);
                        contentBuilder.CloseComponent();
                    }));
                    layoutBuilder.CloseComponent();
                }));
                outerLayoutBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }

    public class RedirectToLogin : ComponentBase
    {
        [Inject] ICustomNavigationManager _navigation { get; set; }

        protected override async Task OnInitializedAsync()
        {
            // The loader markup stays on screen until the navigation manager changes location.
            await _navigation.NavigateToLogin("/login");
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<div class=\"loader loader-bouncing\"><span>Redirecting...</span></div>");
        }
    }
}
