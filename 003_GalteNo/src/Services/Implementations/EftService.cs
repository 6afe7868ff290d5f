/*
 * Forwards EFT discovery and transactions to the device manager service with default arguments:
 * loading indicator shown, no cancellation token.
 */
using GalteNo.Shared.Dtos.Eft;
using GalteNo.Shared.Services.Contracts;
using GalteNo.Shared.Services.Contracts.Eft;

namespace GalteNo.Services.Implementations
{
    public class EftService(IDeviceManagerService deviceManagerService) : IEftService
    {
        private IDeviceManagerService _deviceManagerService { get; set; } = deviceManagerService;

        public async Task<List<EftPosDeviceDto>> GetAvailableDevices()
        {
            var result = await _deviceManagerService.GetAvailableEftDevices();
            // ErrorMessage is not passed on; callers get only Data.
            return result.Data;
        }

        public async Task<EftTransResultDto> SendTransactionToEftPos(Dictionary<string, object> dic)
        {
            var result = await _deviceManagerService.SendTransactionToEftPos(dic);
            
            return result.Data;
        }
    }
}
