using GalteNo.Shared.Dtos.Hub;
using GalteNo.Shared.Models;

namespace GalteNo.Shared.Services.Contracts;

/// <summary>
/// Represents a delegate for handling "message received" events.
/// </summary>
/// <param name="message">The received message.</param>
public delegate void MessageReceivedDelegate(HubMessageDto message);

/// <summary>
/// Represents a service interface for SignalR hub operations.
/// </summary>
public interface ISignalRHubService
{
    /// <summary>
    /// Sends an update message through the SignalR hub.
    /// </summary>
    Task SendUpdateMessage();

    /// <summary>
    /// Initializes the SignalR hub connection.
    /// </summary>
    Task InitializeHub();

    /// <summary>
    /// Disconnects from the SignalR hub.
    /// </summary>
    /// <returns>A response result indicating the success of the disconnection.</returns>
    Task<ResponseResult<string>> Disconnect();

    /// <summary>
    /// Establishes a connection to the SignalR hub.
    /// </summary>
    /// <returns>A response result indicating the success of the connection.</returns>
    Task<ResponseResult<bool>> Connect();

    /// <summary>
    /// Destroys the SignalR hub connection.
    /// </summary>
    Task DestroyHubConnection();

    /// <summary>
    /// Checks if the SignalR hub connection is created.
    /// </summary>
    /// <returns>True if the connection is created, false otherwise.</returns>
    bool IsCreated();

    /// <summary>
    /// Event triggered when a message is received from the SignalR hub.
    /// </summary>
    event MessageReceivedDelegate OnMessageReceived;
}
