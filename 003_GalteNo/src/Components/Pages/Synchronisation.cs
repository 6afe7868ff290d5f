/*
 * Shows a synchronisation screen: a card whose title reports progress, with the SyncLoading child
 * component doing the work and reporting back through two callbacks. When loading finishes, the
 * title switches to the success text and the app navigates to the root route. On failure, the
 * title shows the error text and a hidden button becomes visible, letting the user log out through
 * the external authentication state provider. Page state is just the title string and the button's
 * visibility, both read during each render.
 */
#pragma warning disable 1591

namespace GalteNo.Components.Pages
{
    #region Using Directives

    using Auth.Providers;
    using Blazorise;
    using GalteNo;
    using Shared.Services.Contracts;
    using global::Microsoft.AspNetCore.Authorization;
    using global::Microsoft.AspNetCore.Components;
    using global::Microsoft.AspNetCore.Components.Authorization;
    using global::Microsoft.AspNetCore.Components.Forms;
    using global::Microsoft.AspNetCore.Components.Rendering;
    using global::Microsoft.AspNetCore.Components.Routing;
    using global::Microsoft.AspNetCore.Components.Web;
    using global::Microsoft.AspNetCore.Components.Web.Virtualization;
    using global::Microsoft.JSInterop;
    using System.Security.Claims;

    #endregion Using Directives

    [Authorize]
    [Route("/sync")]
    public class Synchronisation : ComponentBase
    {
        /// <summary>
        /// Injected as the base type but cast to ExternalAuthStateProvider on logout, so the
        /// registered provider must be that type or the cast throws.
        /// </summary>
        [Inject] protected AuthenticationStateProvider AuthenticationStateProvider { get; set; }
        [Inject] protected ICustomNavigationManager Navigation { get; set; }

        /// <summary>
        /// Card title text, changed by the sync callbacks and picked up on the next render.
        /// </summary>
        private string Title { get; set; } = StringResources.sSynchronising;
        /// <summary>
        /// Starts invisible so the return-to-login button only appears once a sync failure has been
        /// reported.
        /// </summary>
        private Visibility _buttonVisibility { get; set; } = Visibility.Invisible;

        /// <summary>
        /// Called when SyncLoading reports its progress bar finished. The title is updated first,
        /// then navigation to the empty route leaves the page.
        /// </summary>
        private async Task OnProgressBarFinish()
        {
            Title = StringResources.sSynchronised;
            await Navigation.NavigateTo("");
        }

        /// <summary>
        /// Called when SyncLoading reports failure. Since the callback targets this component, it
        /// re-renders afterwards, showing the failure title and revealing the button.
        /// </summary>
        private void OnSyncFailed()
        {
            Title = StringResources.sFailedToSync;
            _buttonVisibility = Visibility.Visible;
        }

        /// <summary>
        /// Logs out through the external provider on a button click. Any move back to login follows
        /// from that provider's logout handling, not from navigation here.
        /// </summary>
        private async Task ReturnToLogin()
        {
            ((ExternalAuthStateProvider)AuthenticationStateProvider).Logout();
        }

        /// <summary>
        /// Builds the centred card layout by hand. Sequence numbers are fixed per call site for
        /// Blazor's render-tree diffing and must stay unique.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<Div>(0);
            builder.AddComponentParameter(1, "Position", Position.Absolute.Top.Is50.Start.Is50.Translate.Middle);
            builder.AddComponentParameter(2, "Class", "w-100");
            builder.AddComponentParameter(3, "Padding", Padding.Is4);
            builder.AddAttribute(4, "ChildContent", (RenderFragment)(rowBuilder =>
            {
                rowBuilder.OpenComponent<Row>(5);
                rowBuilder.AddComponentParameter(6, "Flex", Flex.JustifyContent.Center);
                rowBuilder.AddAttribute(7, "ChildContent", (RenderFragment)(columnBuilder =>
                {
                    columnBuilder.OpenComponent<Column>(8);
                    columnBuilder.AddComponentParameter(9, "ColumnSize", ColumnSize.Is8.OnDesktop.Is12.OnTablet);
                    columnBuilder.AddAttribute(10, "ChildContent", (RenderFragment)(cardBuilder =>
                    {
                        cardBuilder.OpenComponent<Card>(11);
                        cardBuilder.AddAttribute(12, "ChildContent", (RenderFragment)(bodyBuilder =>
                        {
                            bodyBuilder.OpenComponent<CardBody>(13);
                            bodyBuilder.AddAttribute(14, "ChildContent", (RenderFragment)(contentBuilder =>
                            {
                                contentBuilder.OpenComponent<CardTitle>(15);
                                contentBuilder.AddComponentParameter(16, "Size", (int?)2);
                                contentBuilder.AddAttribute(17, "ChildContent", (RenderFragment)(titleBuilder =>
                                {
                                    // Reads the Title property on every render, so callback
                                    // changes show without further wiring.
                                    titleBuilder.AddContent(18, Title);
                                }));
                                contentBuilder.CloseComponent();
                                contentBuilder.AddMarkupContent(19, "\n                    ");
                                contentBuilder.OpenComponent<CardText>(20);
                                contentBuilder.AddAttribute(21, "ChildContent", (RenderFragment)(textBuilder =>
                                {
                                    textBuilder.OpenComponent<SyncLoading>(22);
                                    // Parameter name must match SyncLoading's declared parameter
                                    // exactly, spelling included, or the binding fails at runtime.
                                    textBuilder.AddComponentParameter(23, "OnProgresBarFinished", EventCallback.Factory.Create(this, OnProgressBarFinish));
                                    textBuilder.AddComponentParameter(24, "OnSyncFailed", EventCallback.Factory.Create(this, OnSyncFailed));
                                    textBuilder.CloseComponent();
                                }));
                                contentBuilder.CloseComponent();
                            }));
                            bodyBuilder.CloseComponent();
                        }));
                        cardBuilder.CloseComponent();
                    }));
                    columnBuilder.CloseComponent();
                }));
                rowBuilder.CloseComponent();
                rowBuilder.AddMarkupContent(25, "\n    ");
                rowBuilder.OpenComponent<Row>(26);
                rowBuilder.AddAttribute(27, "ChildContent", (RenderFragment)(buttonBuilder =>
                {
                    buttonBuilder.OpenComponent<Button>(28);
                    buttonBuilder.AddComponentParameter(29, "Color", Color.Primary);
                    buttonBuilder.AddComponentParameter(30, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ReturnToLogin));
                    // The button is always in the render tree. Only this Visibility value hides or
                    // shows it, driven by OnSyncFailed.
                    buttonBuilder.AddComponentParameter(31, "Visibility", _buttonVisibility);
                    buttonBuilder.AddComponentParameter(32, "Style", "margin-top:10px");
                    buttonBuilder.AddAttribute(33, "ChildContent", (RenderFragment)(labelBuilder =>
                    {
                        labelBuilder.AddContent(34, StringResources.sReturnToLogin);
                    }));
                    buttonBuilder.CloseComponent();
                }));
                rowBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
#pragma warning restore 1591
