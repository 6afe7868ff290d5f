/*
 * Sends a server call as a JSON POST to the host and port stored in the login settings, and
 * returns the typed result or an error text in a ResponseResult<T>. ServerRequest first checks the
 * session through GetCookieOrLogin. It then builds the body with JsonPayloadToDictionary, which
 * turns each argument into a string through CreateFunctionParameters. The reply is decoded in
 * layers: an outer envelope, then its ServerResult string, then a cookie string inside that. The
 * refreshed cookie information goes back to the authentication state provider.
 */
namespace GalteNo.Services.Implementations;

using GalteNo.Auth.Providers;
using GalteNo.Helpers.JsonConverters;
using GalteNo.Models.Entities;
using GalteNo.Models.Extensions;
using GalteNo.Repositories.Contracts;
using GalteNo.Shared;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Models;
using GalteNo.Shared.Services.Contracts;
using Microsoft.AspNetCore.Components.Authorization;
using Newtonsoft.Json;
using System;
using System.Text;

public class PylonWebService<T> : IPylonWebService<T>
{
	private readonly System.Net.Http.IHttpClientFactory _httpClientFactory;
	private AuthenticationStateProvider _authenticationStateProvider { get; set; }
	private IMessageNotificationService _notificationService { get; set; }
	private Blazorise.LoadingIndicator.ILoadingIndicatorService _applicationLoadingIndicatorService { get; set; }
	private CancellationTokenSource _cts = new();
	private IGlobalDataService _dataTransferService { get; set; }
	private readonly IRepository<LoginSettingsModel> _loginSettingsRepository;

	private IServiceProvider _serviceProvider { get; set; }

	public PylonWebService(
		System.Net.Http.IHttpClientFactory httpClientFactory,
		AuthenticationStateProvider authenticationStateProvider,
		IRepository<LoginSettingsModel> loginSettingsRepository,
		Blazorise.LoadingIndicator.ILoadingIndicatorService ApplicationLoadingIndicatorService,
		IMessageNotificationService notificationService,
		IGlobalDataService dataTransferService,
		IServiceProvider serviceProvider)
	{
		this._httpClientFactory = httpClientFactory;
		this._authenticationStateProvider = authenticationStateProvider;
		this._loginSettingsRepository = loginSettingsRepository ?? throw new ArgumentNullException(nameof(loginSettingsRepository));
		this._applicationLoadingIndicatorService = ApplicationLoadingIndicatorService;
		this._notificationService = notificationService;
		this._dataTransferService = dataTransferService;
		this._serviceProvider = serviceProvider;
	}

	/// <summary>
	/// Exceptions from the call are caught and become ErrorMessage. The finally block runs on every
	/// exit, including the early returns, so the error is shown when automaticallyShowError is set
	/// and the indicator shown at the start is hidden again.
	/// </summary>
	public async Task<ResponseResult<T>> ServerRequest(ServerRequestDto request, CancellationToken cancellationToken = default, bool showLoading = true, bool automaticallyShowError = true, bool ignoreApplicationServerVersion = false)
	{
		ResponseResult<T> result = new();

		try
		{
			if (showLoading) await _applicationLoadingIndicatorService.Show();
			// A null cookie means the session had expired and the provider was logged out, so no
			// HTTP call is made.
			string cookie = await GetCookieOrLogin();
			if (cookie is null)
			{
				result.ErrorMessage = StringResources.sCookieExpired;
				return result;
			}

			// Each CreateClient call returns a new HttpClient, so setting BaseAddress here per
			// request does not affect other requests.
			var httpClient = _httpClientFactory.CreateClient("CustomHttpClient");

			LoginSettingsModel loginSettings = await _loginSettingsRepository.GetFirstOrDefaultAsync();
			if (loginSettings is null)
			{
				result.ErrorMessage = StringResources.sCouldNotGetLoginSettings;
				return result;
			}
			var baseURL = $"http://{loginSettings.IpAddress}:{loginSettings.Port}";
			httpClient.BaseAddress = new Uri(baseURL);

			StringContent content
				= new StringContent(JsonConvert.SerializeObject(JsonPayloadToDictionary(request, cookie, ignoreApplicationServerVersion)), Encoding.UTF8, "application/json");

			using var response = await httpClient.PostAsync("hercjson/externaljsoninvoke", content, cancellationToken);
			var apiResponse = await response.Content.ReadAsStringAsync();
			// The envelope carries Error and a ServerResult that is itself a JSON string, which is
			// why it is deserialized a second time below.
			var serverResponse = JsonHelper.Deserialize<ServerResponseDto<RetrievedDataServerResponseDto<T>>>(apiResponse);

			if (!string.IsNullOrEmpty(serverResponse?.Error))
			{
				result.ErrorMessage = serverResponse.Error;
				return result;
			}

			serverResponse.Result =
				JsonHelper.Deserialize<RetrievedDataServerResponseDto<T>>(serverResponse.ServerResult);

			// ServerCookieInformation is a third nested JSON string that holds the login result
			// data.
			serverResponse.Result.CookieInformation =
				JsonHelper.Deserialize<Shared.Dtos.Login.LoginResultResponseDto>(serverResponse.Result.ServerCookieInformation);

			result.Data = serverResponse.Result.Result;

			// The cast requires the registered provider to be an ExternalAuthStateProvider. Any
			// other type throws InvalidCastException, which the catch turns into the error
			// message.
			await ((ExternalAuthStateProvider)_authenticationStateProvider).UpdateCookieAsync(serverResponse.Result.CookieInformation);

			return result;
		}
		catch (Exception ex)
		{
			result.ErrorMessage = ex.Message;
			return result;
		}
		finally
		{
			if (automaticallyShowError) await result.ShowErrorIfExists(_notificationService);
			if (showLoading) await _applicationLoadingIndicatorService.Hide();
		}



	}


	/// <summary>
	/// The body has one key, args, whose value is a JSON string describing the call, so the request
	/// is JSON nested inside a JSON string. When ignoreApplicationServerVersion is set, the
	/// MobileServerVersion entry is left out; otherwise the two dictionaries are the same.
	/// </summary>
	public Dictionary<string, object> JsonPayloadToDictionary(ServerRequestDto request, string cookie, bool ignoreApplicationServerVersion)
	{
		if (ignoreApplicationServerVersion)
			return new Dictionary<string, object>
			{
				{"args", JsonConvert.SerializeObject(new Dictionary<string, object>
					{ {"cookie", cookie}, {"domain", request.Domain}, {"logic", request.Logic},
						{"operation", request.Operation}, { "args", CreateFunctionParameters(request.Args)} })
				}
			};

		return new Dictionary<string, object>
		{
			{"args", JsonConvert.SerializeObject(new Dictionary<string, object>
				{ {"cookie", cookie}, {"domain", request.Domain}, {"logic", request.Logic}, 
					{"operation", request.Operation}, { "args", CreateFunctionParameters(request.Args)}, { "MobileServerVersion", 240413 } })
			}
		};
	}

	/// <summary>
	/// The session counts as expired once UtcNow is more than one second past the stored
	/// expiration, so that expiration must be held in UTC for the comparison to hold. On expiry the
	/// provider logs out and null is returned.
	/// </summary>
	private async Task<string> GetCookieOrLogin()
	{
		var cookie = await ((ExternalAuthStateProvider)_authenticationStateProvider).GetCookieExpiration();

		if (DateTime.UtcNow - Convert.ToDateTime(cookie) > TimeSpan.FromSeconds(1))
		{
			((ExternalAuthStateProvider)_authenticationStateProvider).Logout();
			return null;
		}

		return await ((ExternalAuthStateProvider)_authenticationStateProvider).GetCookieAsync();
	}

	/// <summary>
	/// Each argument becomes its own JSON string, so the server receives an array of strings. For
	/// example, 5 and "x" give "5" and "\"x\"".
	/// </summary>
	public string[] CreateFunctionParameters(params object[] args)
	{
		string[] strargs = new string[args.Length];

		for (int i = 0; i < args.Length; i++)
			strargs[i] = JsonConvert.SerializeObject(args[i]);

		return strargs;
	}
}
