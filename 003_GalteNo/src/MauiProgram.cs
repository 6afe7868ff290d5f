/*
 * Builds the MAUI app that hosts the Blazor UI. It registers fonts and the BlazorWebView and
 * merges an embedded appsettings.json into configuration. It then registers authorization, two
 * named HTTP clients with retry and timeout pipelines, and the singleton, transient and scoped
 * services and repositories. It finishes with localization and the Blazorise UI and validation. It
 * also sets the process culture as a side effect before returning the built app.
 */
using Blazorise;
using Blazorise.Bootstrap5;
using Blazorise.FluentValidation;
using Blazorise.Icons.FontAwesome;
using Blazorise.LoadingIndicator;
using GalteNo.Auth.Providers;
using GalteNo.Models;
using GalteNo.Models.Entities;
using GalteNo.Platforms.Android.Services.Device;
using GalteNo.Platforms.Android.Services.Versioning;
using GalteNo.Repositories.Contracts;
using GalteNo.Repositories.Implementations;
using GalteNo.Services.Actions;
using GalteNo.Services.Implementations;
using GalteNo.Shared.Services.Actions;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Shared.Services.Contracts.Eft;
using FluentValidation;
using Microsoft.AspNetCore.Components.Authorization;
using Microsoft.AspNetCore.Components.WebView.Maui;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.DependencyInjection.Extensions;
using Microsoft.Extensions.Http.Resilience;
using Microsoft.Extensions.Logging;
using Polly;
using System.Globalization;
using System.Reflection;
using System.Security.Principal;

using Microsoft.Extensions.Configuration;
using GalteNo.Platforms.Android.Services.Viva;

namespace GalteNo;

public static class MauiProgram
{
    public static MauiApp CreateMauiApp()
    {
        var builder = MauiApp.CreateBuilder(true).UseMauiApp<App>().ConfigureFonts(fonts => { fonts.AddFont("OpenSans-Regular.ttf", "OpenSansRegular"); });

        builder.Services.AddMauiBlazorWebView();

        // Read the embedded appsettings.json
        var assembly = Assembly.GetExecutingAssembly();
        // The resource name is the assembly title plus ".appsettings.json", so a title of MyApp
        // gives MyApp.appsettings.json. With no title attribute, the null title concatenates to
        // just ".appsettings.json".
        var resourceName = assembly
            .GetCustomAttribute<AssemblyTitleAttribute>()?
            .Title + ".appsettings.json";
        // The using declaration disposes the stream when the method returns. The JSON has already
        // been read by the Build call inside the if block.
        using var stream = assembly
            .GetManifestResourceStream(resourceName);

        // A missing resource is not an error: the app starts with only the builder's default
        // configuration sources.
        if (stream != null)
        {
            // Add the settings to the configuration
            var config = new ConfigurationBuilder()
                .AddJsonStream(stream)
                .Build();
            // Added after the default sources, so its keys override any earlier values with the
            // same name.
            builder.Configuration.AddConfiguration(config);
        }

        builder.Services.AddAuthorizationCore();

        builder.Services.AddCascadingAuthenticationState();

        // TryAdd keeps any AuthenticationStateProvider registered earlier, so
        // ExternalAuthStateProvider is used only if none exists.
        builder.Services.TryAddScoped<AuthenticationStateProvider, ExternalAuthStateProvider>();
        // A retry happens on HttpRequestException or any status code of 408 or higher. There are
        // up to 2 retries, with a base delay of 3 s growing exponentially (about 3 s, then 6 s,
        // before jitter). The timeout is added after the retry, so it is the inner strategy and
        // limits each attempt to 30 s. The worst case is therefore about 3 × 30 + 9 = 99 s.
        builder.Services.AddHttpClient("CustomHttpClient", httpClient => { httpClient.DefaultRequestHeaders.Add("Accept", "application/json"); })
            .AddResilienceHandler("CustomPipeline", builder =>
            {
                // See: https://www.pollydocs.org/strategies/retry
                builder.AddRetry(new HttpRetryStrategyOptions
                {
                    ShouldHandle = new PredicateBuilder<HttpResponseMessage>().Handle<HttpRequestException>().HandleResult(response => (int)response.StatusCode >= 408).HandleResult(response => (int)response.StatusCode >= 503),
                    Delay = TimeSpan.FromSeconds(3),
                    BackoffType = DelayBackoffType.Exponential,
                    MaxRetryAttempts = 2,
                    UseJitter = true,
                });

                // See: https://www.pollydocs.org/strategies/timeout.html
                builder.AddTimeout(TimeSpan.FromSeconds(30));
            });

        // Same retry rules as the default client, but each attempt may take up to 120 s, so a call
        // can last about 3 × 120 + 9 = 369 s in the worst case.
        builder.Services.AddHttpClient("EFTHttpClient", httpClient => { httpClient.DefaultRequestHeaders.Add("Accept", "application/json"); })
            .AddResilienceHandler("CustomPipeline", builder =>
            {
                // See: https://www.pollydocs.org/strategies/retry
                builder.AddRetry(new HttpRetryStrategyOptions
                {
                    ShouldHandle = new PredicateBuilder<HttpResponseMessage>().Handle<HttpRequestException>().HandleResult(response => (int)response.StatusCode >= 408).HandleResult(response => (int)response.StatusCode >= 503),
                    Delay = TimeSpan.FromSeconds(3),
                    BackoffType = DelayBackoffType.Exponential,
                    MaxRetryAttempts = 2,
                    UseJitter = true,
                });

                // See: https://www.pollydocs.org/strategies/timeout.html
                builder.AddTimeout(TimeSpan.FromSeconds(120));
            });

        // State Container
        builder.Services.AddSingleton<StateContainer>();

        // Singletons live for the whole app, so every consumer shares one instance.
        builder.Services.AddSingleton<IGlobalDataService, GlobalDataService>();
        // As a singleton, the handler MainActivity resolves from the root provider is the same
        // instance every other consumer receives.
        builder.Services.AddSingleton<IVivaNotificationHandler, VivaNotificationHandler>();

        // Registers the existing AppInfo.Current object rather than creating a new one.
        builder.Services.AddSingleton<IAppInfo>(AppInfo.Current);

        // Transient: each resolution creates a new instance.
        builder.Services.AddTransient<IVivaPayment, VivaPayment>();
        builder.Services.AddTransient<IAndroidDeviceInfo, AndroidDeviceInfo>();

        // Domain Services
        builder.Services.AddScoped<ISignalRHubService, SignalRHubService>();
        builder.Services.AddScoped<IMessageNotificationService, MessageNotificationService>();
        // Open-generic registration: any IPylonWebService<T> resolves to PylonWebService<T> for
        // that same T.
        builder.Services.AddScoped(typeof(IPylonWebService<>), typeof(PylonWebService<>));
        builder.Services.AddScoped<ILoginWebService, PylonLoginWebService>();
        builder.Services.AddScoped<ILoginSettingsService, LoginSettingsService>();
        builder.Services.AddScoped<ISyncService, SyncService>();
        builder.Services.AddScoped<IPrinterService, PrinterService>();
        builder.Services.AddScoped<IDeviceManagerService, DeviceManagerService>();
        builder.Services.AddScoped<ICustomNavigationManager, CustomNavigationManager>();
        builder.Services.AddScoped<IDeviceManagerPrinting, DeviceManagerPrinting>();
        builder.Services.AddScoped<IEftService, EftService>();
        builder.Services.AddScoped<IPdaActionManagerService, PdaActionManagerService>();
        builder.Services.AddScoped<IVersioningService, VersioningService>();

        // Repository
        builder.Services.AddScoped<IRepository<LoginSettingsModel>, Repository<LoginSettingsModel>>();
        // Repositories are registered per closed type with no open-generic fallback, so an entity
        // missing from this list cannot be resolved as IRepository<T>.
        builder.Services.AddScoped<IRepository<CategoriesModel>, Repository<CategoriesModel>>();
        builder.Services.AddScoped<IRepository<ItemsModel>, Repository<ItemsModel>>();
        builder.Services.AddScoped<IRepository<OrderCommSpecsModel>, Repository<OrderCommSpecsModel>>();
        builder.Services.AddScoped<IRepository<OrderRetGroupSpecsModel>, Repository<OrderRetGroupSpecsModel>>();
        builder.Services.AddScoped<IRepository<OrderSpecificsModel>, Repository<OrderSpecificsModel>>();
        builder.Services.AddScoped<IRepository<PriceListDatesModel>, Repository<PriceListDatesModel>>();
        builder.Services.AddScoped<IRepository<PriceListPricesModel>, Repository<PriceListPricesModel>>();
        builder.Services.AddScoped<IRepository<PriceListsModel>, Repository<PriceListsModel>>();
        builder.Services.AddScoped<IRepository<TablesPerSectionModel>, Repository<TablesPerSectionModel>>();
        builder.Services.AddScoped<IRepository<InitialDataModel>, Repository<InitialDataModel>>();

        #region Localization

        builder.Services.AddLocalization();

        // Sets only CurrentCulture, which fixes number and date formatting to en-US.
        // CurrentUICulture, which drives localized resource lookup, is left unchanged.
        CultureInfo.CurrentCulture = CultureInfo.GetCultureInfo("en-US");

        #endregion Localization

        builder.Services.AddLoadingIndicator();
        builder.Services.AddBlazorise(options => { options.Immediate = false; }).AddBootstrap5Providers().AddFontAwesomeIcons().AddBlazoriseFluentValidation();
        // Scans the assembly containing App for FluentValidation validators and registers them.
        builder.Services.AddValidatorsFromAssembly(typeof(App).Assembly);

        // The service collection is fixed once the app is built, so every registration must come
        // before this call.
        return builder.Build();
    }
}
