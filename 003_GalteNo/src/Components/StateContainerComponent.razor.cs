/*
 * Keeps the light and dark theme colours in MAUI Preferences and wraps its child content in a
 * cascading StateContainer, so that descendants share one theme state. On initialization it writes
 * every theme colour key, subscribes to the container's change event and restores the saved
 * dark-mode flag, which it reads again after the first render. Each state change writes the flag
 * back to Preferences. Disposal removes the subscription.
 */
using GalteNo.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace GalteNo.Components;

public class StateContainerComponent : ComponentBase, IDisposable
    {
        [Parameter]
        public RenderFragment? ChildContent { get; set; }

        /// <summary>
        /// A single container per component instance, cascaded by type, so every descendant that
        /// asks for a StateContainer sees this same object.
        /// </summary>
        protected readonly StateContainer State = new StateContainer();

        /// <summary>
        /// Guards Dispose so that the unsubscribe runs at most once.
        /// </summary>
        private bool disposedValue;

        /// <summary>
        /// Preferences.Set overwrites existing keys, so these colours are reset to these values on
        /// each initialization rather than only on first run.
        /// </summary>
        private static void BrightThemeValuesIntitialize()
        {
            Microsoft.Maui.Storage.Preferences.Default.Set("BrightMode.Primary", "#006D77");
            Microsoft.Maui.Storage.Preferences.Default.Set("BrightMode.Secondary", "#006D77");
            Microsoft.Maui.Storage.Preferences.Default.Set("BrightMode.Success", "#006D77");
            Microsoft.Maui.Storage.Preferences.Default.Set("BrightMode.Info", "#222222");
            Microsoft.Maui.Storage.Preferences.Default.Set("BrightMode.Warning", "#ffc409");
            Microsoft.Maui.Storage.Preferences.Default.Set("BrightMode.Danger", "#EE6A6A"); 
            Microsoft.Maui.Storage.Preferences.Default.Set("BrightMode.Light", "#f4f5f8"); 
            Microsoft.Maui.Storage.Preferences.Default.Set("BrightMode.Dark", "#ffffff");
            Microsoft.Maui.Storage.Preferences.Default.Set("BrightMode.Link", "#2DD4BF");
            Microsoft.Maui.Storage.Preferences.Default.Set("BrightMode.BackGround.Body", "#f4f5f8");
        }

        private static void BrightThemeTextValuesIntitialize()
        {
            Microsoft.Maui.Storage.Preferences.Default.Set("BrightMode.TextPrimary", "#333333");
            Microsoft.Maui.Storage.Preferences.Default.Set("BrightMode.TextSecondary", "#2A9D8F");
            Microsoft.Maui.Storage.Preferences.Default.Set("BrightMode.TextDark", "#ffffff");
            Microsoft.Maui.Storage.Preferences.Default.Set("BrightMode.TextSuccess", "#006D77");
            Microsoft.Maui.Storage.Preferences.Default.Set("BrightMode.TextLight", "#666666");
        }

        private static void DarkThemeValuesInitialize()
        {
            Microsoft.Maui.Storage.Preferences.Default.Set("DarkMode.Primary", "#006D77");
            Microsoft.Maui.Storage.Preferences.Default.Set("DarkMode.Secondary", "#111111");
            Microsoft.Maui.Storage.Preferences.Default.Set("DarkMode.Success", "#006D77");
            Microsoft.Maui.Storage.Preferences.Default.Set("DarkMode.Info", "#ffffff");
            Microsoft.Maui.Storage.Preferences.Default.Set("DarkMode.Warning", "#009CAA");
            Microsoft.Maui.Storage.Preferences.Default.Set("DarkMode.Danger", "#EE6A6A");
            Microsoft.Maui.Storage.Preferences.Default.Set("DarkMode.Light", "#212529"); 
            Microsoft.Maui.Storage.Preferences.Default.Set("DarkMode.Dark", "#1B1F22");  
            Microsoft.Maui.Storage.Preferences.Default.Set("DarkMode.Link", "#111111");
            Microsoft.Maui.Storage.Preferences.Default.Set("DarkMode.BackGround.Body", "#444444");
        }

        private static void DarkThemeTextValuesIntitialize()
        {
            Microsoft.Maui.Storage.Preferences.Default.Set("DarkMode.TextPrimary", "#ffffff");
            Microsoft.Maui.Storage.Preferences.Default.Set("DarkMode.TextSecondary", "#2A9D8F");
            Microsoft.Maui.Storage.Preferences.Default.Set("DarkMode.TextDark", "#333333");
            Microsoft.Maui.Storage.Preferences.Default.Set("DarkMode.TextSuccess", "#006D77");
            Microsoft.Maui.Storage.Preferences.Default.Set("DarkMode.TextLight", "#bbbbbb");
        }

        /// <summary>
        /// The colour keys are written before the flag is restored. The event handler is attached
        /// before the flag is assigned, so a change raised by that assignment would already be
        /// saved.
        /// </summary>
        protected override void OnInitialized()
        {
            BrightThemeValuesIntitialize();
            DarkThemeValuesInitialize();
            BrightThemeTextValuesIntitialize();
            DarkThemeTextValuesIntitialize();
            State.StateChanged += OnStateChanged;
            // Preferences.Get returns the supplied default when the key is absent, so on first run
            // the container keeps its own initial IsDarkMode value.
            State.IsDarkMode = Microsoft.Maui.Storage.Preferences.Default.Get("IsDarkMode", State.IsDarkMode);
        }

        private void OnStateChanged()
        {
            // Only the dark-mode flag is persisted. It is written on every change event, whatever
            // part of the state changed.
            Microsoft.Maui.Storage.Preferences.Default.Set("IsDarkMode", State.IsDarkMode);
        }

        protected override void OnAfterRender(bool firstRender)
        {
            if (firstRender)
            {
                // Reads the stored flag a second time after the first render, with the same
                // fallback to the current value.
                State.IsDarkMode = Microsoft.Maui.Storage.Preferences.Default.Get("IsDarkMode", State.IsDarkMode);
            }
        }

        /// <summary>
        /// Children placed inside this component receive State as a cascading value without being
        /// passed it explicitly.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<CascadingValue<StateContainer>>(0);
            builder.AddComponentParameter(1, "Value", State);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(childBuilder =>
            {
                childBuilder.AddContent(3, ChildContent);
            }));
            builder.CloseComponent();
        }

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Detaching the handler keeps the container's event from calling back into a
                    // disposed component.
                    State.StateChanged -= OnStateChanged;
                }

                disposedValue = true;
            }
        }

        /// <summary>
        /// The only caller shown passes disposing as true, so the unsubscribe always runs on the
        /// first call.
        /// </summary>
        public void Dispose()
        {
            Dispose(disposing: true);
        }
    }
