/*
 * Navigates pages and the login route through Blazor's NavigationManager, lowering the main
 * layout's PreventNavigation flag around each call and raising it again afterwards. NavigateTo
 * needs Initialize to have stored the layout first; NavigateToLogin also works without it.
 */
namespace GalteNo.Services.Implementations {
    using GalteNo.Components.Layout;
    using GalteNo.Shared.Services.Contracts;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.WebAssembly.Authentication;
    using System.Threading.Tasks;

    public class CustomNavigationManager : ICustomNavigationManager {

        private NavigationManager _navigation;
        private MainLayout _mainLayout;

        public CustomNavigationManager(NavigationManager navigation) {
            _navigation = navigation;
        }

        /// <summary>
        /// The as-cast leaves the field null for anything that is not a MainLayout.
        /// </summary>
        public void Initialize(object mainLayout) {
            _mainLayout = mainLayout as MainLayout;
        }

        public Task NavigateTo(string pageName) {
            _mainLayout.PreventNavigation = false;
            // Client-side navigation with no forced reload, adding a history entry rather than
            // replacing one.
            _navigation.NavigateTo(pageName, false, false);
            _mainLayout.PreventNavigation = true;
            return Task.CompletedTask;
        }

        public Task NavigateToLogin(string pageName) {
            if ((object)_mainLayout != null) {
                _mainLayout.PreventNavigation = false;
                _navigation.NavigateToLogin(pageName);
                _mainLayout.PreventNavigation = true;
            } else {
                _navigation.NavigateToLogin(pageName);
            }
            return Task.CompletedTask;
        }
    }
}
