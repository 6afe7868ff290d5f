using GalteNo.Shared.Dtos.Eft;

namespace GalteNo.Shared.Services.Contracts.Eft;

/// <summary>
/// Card terminal contract: list available devices, then send a transaction to one.
/// </summary>
public interface IEftService
{

    /// <summary>
    /// Get available terminals
    /// </summary>
    Task<List<EftPosDeviceDto>> GetAvailableDevices();

    /// <summary>
    /// Process the payment using the terminal it's available & enduring the process have completed
    /// </summary>
    Task<EftTransResultDto> SendTransactionToEftPos(Dictionary<string, object> dic);
}
