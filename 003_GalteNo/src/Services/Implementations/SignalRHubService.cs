/*
 * Keeps one SignalR connection to a hub whose host and port come from the login settings, and
 * raises OnMessageReceived for update broadcasts. InitializeHub must run first: it builds the
 * connection and proxy, wires the Reconnected and Closed handlers and the Broadcast listener, and
 * keeps the initial data used to register. Connect starts the connection, registers and joins the
 * Restaurant.RefreshTables group. _shouldKeepAlive and _hasSettingsToConnect together decide
 * whether a closed connection is started again. SendUpdateMessage sends an update to that group
 * for mobile clients.
 */
namespace GalteNo.Services.Implementations;

using GalteNo.Models.Extensions;
using GalteNo.Shared;
using GalteNo.Shared.Dtos.Hub;
using GalteNo.Shared.Dtos.Login;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Models;
using GalteNo.Shared.Services.Contracts;
using Microsoft.AspNet.SignalR.Client;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

public class SignalRHubService : ISignalRHubService
{
	private HubConnection _hubConnection;
	private IHubProxy _hubProxy;

	/// <summary>
	/// Set by Connect and cleared by Disconnect; while it is true, a closed connection is restarted
	/// after 15 seconds.
	/// </summary>
	private bool _shouldKeepAlive;

	/// <summary>
	/// True only after InitializeHub found a hub address. While it is false, Connect and Disconnect
	/// return at once without touching the connection.
	/// </summary>
	private bool _hasSettingsToConnect;

	/// <summary>
	/// Starts with an empty handler, so raising the event works even with no subscriber.
	/// </summary>
	public event MessageReceivedDelegate OnMessageReceived = _ => { };

	private ILoginSettingsService _loginSettingsService { get; set; }
	private Blazorise.LoadingIndicator.ILoadingIndicatorService _applicationLoadingIndicatorService { get; set; }
	private IMessageNotificationService _notificationService { get; set; }
	private CancellationTokenSource _cts = new();
	private IGlobalDataService _dataTransferService { get; set; }

	private InitialDataDto _initialDataDto { get; set; }

	public SignalRHubService(ILoginSettingsService loginSettingsService,
		Blazorise.LoadingIndicator.ILoadingIndicatorService ApplicationLoadingIndicatorService,
		IGlobalDataService dataTransferService,
		IMessageNotificationService notificationService)
	{
		_dataTransferService = dataTransferService;
		_loginSettingsService = loginSettingsService;
		_applicationLoadingIndicatorService = ApplicationLoadingIndicatorService;
		_notificationService = notificationService;
	}
	/// <summary>
	/// Setup runs only while the connection is null; later calls do nothing until
	/// DestroyHubConnection clears it. With an empty HubIpAddress it returns early, so a later
	/// Connect returns Data true without connecting.
	/// </summary>
	public async Task InitializeHub()
	{
		if (_hubConnection == null)
		{
			var loginSettingsResult = await GetLoginSettings(_loginSettingsService);

			if (loginSettingsResult.Data == null || string.IsNullOrEmpty(loginSettingsResult.Data.HubIpAddress))
			{
				return;
			}

			_hasSettingsToConnect = true;

			GlobalData globalData = _dataTransferService.GetGlobalData();
			// This reference is used for registering on every later connect and reconnect.
			_initialDataDto = globalData.InitialDataDto;

			_hubConnection =
				new HubConnection($"http://{loginSettingsResult.Data.HubIpAddress}:{loginSettingsResult.Data.HubPort}");

			_hubProxy = _hubConnection.CreateHubProxy("PoseidonHub");
			_hubConnection.Reconnected += _HubConnection_Reconnected;
			_hubConnection.Closed += HubConnection_Closed;

			await InitializeListenEvent();
		}
	}

	/// <summary>
	/// Restarts only while _shouldKeepAlive holds; Connect then checks the settings flag and the
	/// connection state itself.
	/// </summary>
	private async void HubConnection_Closed()
	{
		if (_shouldKeepAlive)
		{
			await Task.Delay(15000);
			await Connect();
		}
	}

	public bool IsCreated()
	{
		return _hubConnection != null;
	}

	/// <summary>
	/// After an automatic reconnect the client registers again and rejoins the group.
	/// </summary>
	private async void _HubConnection_Reconnected()
	{
		await RegisterAndJoinGroup(_initialDataDto);
	}


	public async Task<ResponseResult<bool>> Connect()
	{
		ResponseResult<bool> response = new ResponseResult<bool> { Data = true };

		if (_hasSettingsToConnect == false)
		{
			return await Task.FromResult(response);
		}

		// Only a disconnected connection is started, so calling Connect while connected or
		// connecting returns Data true and changes nothing.
		if (_hubConnection != null && _hubConnection.State == ConnectionState.Disconnected)
		{
			try
			{
				_shouldKeepAlive = true;

				await _applicationLoadingIndicatorService.Show();
				await _hubConnection.Start();
				await RegisterAndJoinGroup(_initialDataDto);
			}
			catch (Exception ex)
			{
				response.AddErrorMessage(ex.Message);
				return response;
			}
			finally
			{
				await response.ShowErrorIfExists(_notificationService);
				await _applicationLoadingIndicatorService.Hide();
			}
		}

		return response;
	}

	/// <summary>
	/// Unlike Disconnect, it sends no LeaveGroup and leaves _shouldKeepAlive set. The Stop still
	/// raises Closed, but the Connect that follows 15 seconds later returns early because
	/// _hasSettingsToConnect is false by then.
	/// </summary>
	public Task DestroyHubConnection()
	{
		if (_hubConnection?.State == ConnectionState.Connected)
		{
			_hubConnection.Stop();
		}

		_hubConnection = null;

		_hasSettingsToConnect = false;

		return Task.CompletedTask;
	}

	public async Task<ResponseResult<string>> Disconnect()
	{
		ResponseResult<string> response = new();

		if (_hasSettingsToConnect == false)
		{
			return await Task.FromResult(response);
		}

		try
		{
			// Before Stop, whose Closed event would otherwise connect again 15 s later.
			_shouldKeepAlive = false;

			if (_hubConnection != null && _hubConnection.State == ConnectionState.Connected)
			{
				await _hubProxy.Invoke("LeaveGroup", "Restaurant.RefreshTables");
				_hubConnection.Stop();
			}
		}
		catch (Exception ex)
		{
			response.AddErrorMessage(ex.Message);
			return response;
		}
		finally
		{
			await response.ShowErrorIfExists(_notificationService);
		}

		return response;
	}

	private Task InitializeListenEvent()
	{
		// Only messages keyed Poseidon.HubServer.Crud.Update reach subscribers; any other key, or
		// a token that converts to null, is dropped. The listener is attached once per connection
		// object, from InitializeHub.
		_hubProxy.On<Newtonsoft.Json.Linq.JToken>("Broadcast", message =>
		{
			var hubMessage = message.ToObject<HubMessageDto>();

			if (hubMessage is null || hubMessage.MessageKey != "Poseidon.HubServer.Crud.Update")
			{
				return;
			}

			OnMessageReceived?.Invoke(hubMessage);
		});


		return Task.CompletedTask;
	}

	private async Task RegisterAndJoinGroup(InitialDataDto initialDataDto)
	{
		// Skipped unless the connection is connected, so a call made in any other state does
		// nothing.
		if (_hubConnection?.State == ConnectionState.Connected)
		{
			// Each call sends a new Guid, so every connect or reconnect registers under a
			// different id.
			await _hubProxy.Invoke("Register", initialDataDto.SubnetKey, "EHosp.PDA", System.Environment.MachineName, Guid.NewGuid().ToString(), "PDA", (short)0);
			await _hubProxy.Invoke("JoinGroup", "Restaurant.RefreshTables");
		}
	}

	private async Task<ResponseResult<LoginSettingsDto>> GetLoginSettings(ILoginSettingsService loginSettingsService)
	{
		return await _loginSettingsService.GetLoginSettingsAsync(_cts.Token);
	}

	/// <summary>
	/// Does nothing and reports no error when the connection is not connected. The message key
	/// matches the one the Broadcast listener accepts.
	/// </summary>
	public async Task SendUpdateMessage()
	{
		if (_hubConnection?.State == ConnectionState.Connected)
		{
			await _hubProxy.Invoke("Send", new HubMessageDto()
			{
				Kind = HubMessageKind.MessageBroker,
				MessageKey = "Poseidon.HubServer.Crud.Update",
				MessageData = new object(),
				TargetKind = HubTargetEnum.Group,
				Target = "Restaurant.RefreshTables",
				Audience = new List<HubClientKindEnum>()
				{
					HubClientKindEnum.Mobile
				}
			});
		}
	}

}
