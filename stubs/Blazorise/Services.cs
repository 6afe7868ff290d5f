// Stands in for Blazorise's start-up registration (AddBlazorise, AddBootstrap5Providers, AddFontAwesomeIcons) and its
// toast service (IToastService + ToastProvider). Toasts may be raised off the renderer's thread: the provider marshals.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;

namespace Blazorise
{
    public class BlazoriseOptions
    {
        /// <summary>Whether text inputs report every keystroke (true) or only on change (false).</summary>
        public bool Immediate { get; set; } = true;
    }

    public static class BlazoriseServiceCollectionExtensions
    {
        public static IServiceCollection AddBlazorise(this IServiceCollection services, Action<BlazoriseOptions> configure)
        {
            var options = new BlazoriseOptions();
            // A null configure throws here, unlike Blazorise, where the action is an optional
            // argument and AddBlazorise() may be called without one.
            configure(options);
            services.AddSingleton(options);
            services.AddScoped<IToastService, ToastService>();
            return services;
        }
    }

    public interface IToastService
    {
        Task Success(string message, string title);
        Task Error(string message, string title);
        Task Warning(string message, string title);
    }

    internal sealed class ToastService : IToastService
    {
        internal ToastProvider Provider { get; set; }

        public Task Success(string message, string title) => Show("success", message, title);
        public Task Error(string message, string title) => Show("danger", message, title);
        public Task Warning(string message, string title) => Show("warning", message, title);

        private Task Show(string intent, string message, string title) =>
            Provider?.Add(intent, message, title) ?? Task.CompletedTask;
    }

    /// <summary>Shows the toasts at the bottom end of the screen; each hides itself after five seconds.</summary>
    public class ToastProvider : ComponentBase, IDisposable
    {
        // Each toast has an id of its own, so two toasts with the same texts are still two toasts with two keys.
        private sealed record Toast(string Intent, string Message, string Title)
        {
            public Guid Id { get; } = Guid.NewGuid();
        }

        private readonly List<Toast> _toasts = new();

        [Inject] private IToastService ToastService { get; set; }
        [Parameter] public ToasterPlacement Placement { get; set; }

        protected override void OnInitialized()
        {
            if (ToastService is ToastService service)
                service.Provider = this;
        }

        internal Task Add(string intent, string message, string title)
        {
            var toast = new Toast(intent, message, title);
            _ = Task.Delay(5000).ContinueWith(_ => Remove(toast));
            return InvokeAsync(() =>
            {
                _toasts.Add(toast);
                StateHasChanged();
            });
        }

        private Task Remove(Toast toast) => InvokeAsync(() =>
        {
            if (_toasts.Remove(toast))
                StateHasChanged();
        });

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "toast-container position-fixed bottom-0 end-0 p-3");
            foreach (var toast in _toasts)
            {
                builder.OpenElement(2, "div");
                builder.SetKey(toast);
                builder.AddAttribute(3, "class", "toast show text-bg-" + toast.Intent);
                builder.AddAttribute(4, "role", "alert");
                builder.OpenElement(5, "div");
                builder.AddAttribute(6, "class", "toast-header");
                builder.OpenElement(7, "strong");
                builder.AddAttribute(8, "class", "me-auto");
                builder.AddContent(9, toast.Title);
                builder.CloseElement();
                builder.OpenElement(10, "button");
                builder.AddAttribute(11, "type", "button");
                builder.AddAttribute(12, "class", "btn-close");
                builder.AddAttribute(13, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Remove(toast)));
                builder.CloseElement();
                builder.CloseElement();
                builder.OpenElement(14, "div");
                builder.AddAttribute(15, "class", "toast-body");
                builder.AddContent(16, toast.Message);
                builder.CloseElement();
                builder.CloseElement();
            }

            builder.CloseElement();
        }

        public void Dispose()
        {
            if (ToastService is ToastService service && service.Provider == this)
                service.Provider = null;
        }
    }
}

namespace Blazorise.Bootstrap5
{
    /// <summary>
    /// The stub hands back the collection unchanged, unlike Blazorise, where this call registers
    /// the Bootstrap 5 class, style and component providers.
    /// </summary>
    public static class Bootstrap5ServiceCollectionExtensions
    {
        /// <summary>The stand-in renders Bootstrap 5 markup already; nothing to register.</summary>
        public static IServiceCollection AddBootstrap5Providers(this IServiceCollection services) => services;
    }
}

namespace Blazorise.Icons.FontAwesome
{
    /// <summary>
    /// The stub registers nothing, unlike Blazorise, where this call registers the Font Awesome
    /// icon provider.
    /// </summary>
    public static class FontAwesomeServiceCollectionExtensions
    {
        /// <summary>The stand-in renders Font Awesome classes already; nothing to register.</summary>
        public static IServiceCollection AddFontAwesomeIcons(this IServiceCollection services) => services;
    }
}

namespace Blazorise.LoadingIndicator
{
    public interface ILoadingIndicatorService
    {
        Task Show();
        Task Hide();
    }

    internal sealed class LoadingIndicatorService : ILoadingIndicatorService
    {
        internal List<ApplicationLoadingIndicator> Indicators { get; } = new();

        public Task Show() => Set(true);
        public Task Hide() => Set(false);

        private Task Set(bool visible) => Task.WhenAll(Indicators.ToList().Select(indicator => indicator.SetVisible(visible)));
    }

    public static class LoadingIndicatorServiceCollectionExtensions
    {
        public static IServiceCollection AddLoadingIndicator(this IServiceCollection services)
        {
            services.AddScoped<ILoadingIndicatorService, LoadingIndicatorService>();
            return services;
        }
    }

    /// <summary>A full-screen overlay with IndicatorTemplate, shown while the service says so; it blocks input.</summary>
    public class ApplicationLoadingIndicator : ComponentBase, IDisposable
    {
        private bool _visible;

        [Inject] private ILoadingIndicatorService Service { get; set; }
        [Parameter] public RenderFragment IndicatorTemplate { get; set; }

        protected override void OnInitialized() => (Service as LoadingIndicatorService)?.Indicators.Add(this);

        internal Task SetVisible(bool visible) => InvokeAsync(() =>
        {
            _visible = visible;
            StateHasChanged();
        });

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (!_visible)
                return;
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "b-loading-indicator-overlay");
            builder.AddContent(2, IndicatorTemplate);
            builder.CloseElement();
        }

        public void Dispose() => (Service as LoadingIndicatorService)?.Indicators.Remove(this);
    }
}
