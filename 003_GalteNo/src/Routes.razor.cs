/*
 * Builds the app's root component tree in code rather than markup. An authentication-state cascade
 * wraps a StateContainerComponent. Inside that sits a Blazorise ThemeProvider, which holds the
 * Router and an application loading indicator, with a ToastProvider beside it. OnInitializedAsync
 * adjusts the Theme instance before the first render, so the ThemeProvider receives the
 * already-configured object. Routes that match render through AuthorizeRouteView with MainLayout.
 * Routes that don't match show a not-found message in the same layout.
 */
using GalteNo.Helpers.Theme;
using GalteNo.Components;
using GalteNo.Components.Layout;
using Blazorise;
using Blazorise.Animate;
using Blazorise.LoadingIndicator;
using Blazorise.SpinKit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;

namespace GalteNo
{
    public class Routes : ComponentBase
    {
        /// <summary>
        /// The initializer keeps Theme non-null when no ancestor cascades one. The same instance is
        /// handed to ThemeProvider in BuildRenderTree, so changes made to it in OnInitializedAsync
        /// reach the provider.
        /// </summary>
        [CascadingParameter] Theme Theme { get; set; } = new Theme();

        protected override Task OnInitializedAsync()
        {
            // Preferences are applied before the language and before any rendering, so the first
            // ThemeProvider render already uses the adjusted Theme.
            ThemingHandler.SetThemeFromPreferences(Theme);
            ThemingHandler.SetLanguage();
            return base.OnInitializedAsync();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // Each integer is a sequence number that Blazor's diffing uses to match frames between
            // renders. Keep them constant, unique and in source order when editing, and never
            // compute them.
            builder.OpenComponent<CascadingAuthenticationState>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(authBuilder =>
            {
                authBuilder.OpenComponent<StateContainerComponent>(2);
                authBuilder.AddAttribute(3, "ChildContent", (RenderFragment)(stateBuilder =>
                {
                    stateBuilder.OpenComponent<ThemeProvider>(4);
                    stateBuilder.AddComponentParameter(5, "Theme", Theme);
                    stateBuilder.AddAttribute(6, "ChildContent", (RenderFragment)(themeBuilder =>
                    {
                        themeBuilder.OpenComponent<Router>(7);
                        themeBuilder.AddComponentParameter(8, "AppAssembly", typeof(MauiProgram).Assembly);
                        // The Found template runs for each matched navigation, and the same
                        // RouteData feeds both AuthorizeRouteView and FocusOnNavigate.
                        themeBuilder.AddAttribute(9, "Found", (RenderFragment<RouteData>)(routeData => foundBuilder =>
                        {
                            foundBuilder.OpenComponent<AuthorizeRouteView>(10);
                            foundBuilder.AddComponentParameter(11, "RouteData", routeData);
                            foundBuilder.AddComponentParameter(12, "DefaultLayout", typeof(MainLayout));
                            foundBuilder.AddAttribute(13, "Authorizing", (RenderFragment)(authorizingBuilder =>
                            {
                                // Shown only while the authentication state is still being
                                // resolved for an authorized route.
                                authorizingBuilder.AddContent(14, StringResources.sLoading);
                            }));
                            foundBuilder.AddAttribute(15, "NotAuthorized", (RenderFragment<AuthenticationState>)(context => notAuthorizedBuilder =>
                            {
                                // Any unauthorized visitor gets RedirectToLogin. The
                                // AuthenticationState context is not used.
                                notAuthorizedBuilder.OpenComponent<RedirectToLogin>(16);
                                notAuthorizedBuilder.CloseComponent();
                            }));
                            foundBuilder.CloseComponent();
                            // Whitespace text frames stand in for the spacing Razor markup would
                            // produce between sibling components.
                            foundBuilder.AddMarkupContent(17, "\n                        ");
                            foundBuilder.OpenComponent<FocusOnNavigate>(18);
                            foundBuilder.AddComponentParameter(19, "RouteData", routeData);
                            // After each navigation, focus moves to the first element matching the
                            // h1 selector.
                            foundBuilder.AddComponentParameter(20, "Selector", "h1");
                            foundBuilder.CloseComponent();
                        }));
                        themeBuilder.AddAttribute(21, "NotFound", (RenderFragment)(notFoundBuilder =>
                        {
                            notFoundBuilder.OpenComponent<LayoutView>(22);
                            notFoundBuilder.AddComponentParameter(23, "Layout", typeof(MainLayout));
                            notFoundBuilder.AddAttribute(24, "ChildContent", (RenderFragment)(layoutBuilder =>
                            {
                                layoutBuilder.AddMarkupContent(25, "<p role=\"alert\">Sorry, there's nothing at this address.</p>");
                            }));
                            notFoundBuilder.CloseComponent();
                        }));
                        themeBuilder.CloseComponent();
                        themeBuilder.AddMarkupContent(26, "\n                ");
                        // The loading indicator is a sibling of the Router inside ThemeProvider.
                        // Its template zooms a 100px wave spinner in over 1000 ms.
                        themeBuilder.OpenComponent<ApplicationLoadingIndicator>(27);
                        themeBuilder.AddAttribute(28, "IndicatorTemplate", (RenderFragment)(indicatorBuilder =>
                        {
                            indicatorBuilder.OpenComponent<Animate>(29);
                            indicatorBuilder.AddComponentParameter(30, "Animation", Animations.ZoomIn);
                            indicatorBuilder.AddComponentParameter(31, "Auto", true);
                            indicatorBuilder.AddComponentParameter(32, "Duration", (TimeSpan?)TimeSpan.FromMilliseconds(1000));
                            indicatorBuilder.AddAttribute(33, "ChildContent", (RenderFragment)(animateBuilder =>
                            {
                                animateBuilder.OpenComponent<Div>(34);
                                animateBuilder.AddAttribute(35, "ChildContent", (RenderFragment)(divBuilder =>
                                {
                                    divBuilder.OpenComponent<SpinKit>(36);
                                    divBuilder.AddComponentParameter(37, "Type", SpinKitType.Wave);
                                    divBuilder.AddComponentParameter(38, "Size", "100px");
                                    divBuilder.AddComponentParameter(39, "Color", "#006D77");
                                    divBuilder.CloseComponent();
                                }));
                                animateBuilder.CloseComponent();
                            }));
                            indicatorBuilder.CloseComponent();
                        }));
                        themeBuilder.CloseComponent();
                    }));
                    stateBuilder.CloseComponent();
                    stateBuilder.AddMarkupContent(40, "\n         ");
                    // ToastProvider lies outside ThemeProvider but still inside
                    // StateContainerComponent and the authentication cascade.
                    stateBuilder.OpenComponent<ToastProvider>(41);
                    stateBuilder.AddComponentParameter(42, "Placement", ToasterPlacement.Default);
                    stateBuilder.CloseComponent();
                }));
                authBuilder.CloseComponent();
            }));
            builder.CloseComponent();
        }
    }
}
