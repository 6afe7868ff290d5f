/*
 * Turns a list of EFT POS device DTOs into view models, one per device in the same order, copying
 * every listed field unchanged. A null list gives an empty list.
 */
using GalteNo.Shared.Dtos.Eft;
using GalteNo.Shared.ViewModels.Eft;

namespace GalteNo.Models.Extensions.Eft
{
    public static class EftPosDeviceExtensions
    {
        /// <summary>
        /// Only the DTO-to-view-model direction exists here. A null modelList gives an empty list
        /// rather than null.
        /// </summary>
        public static List<EftPosDeviceViewModel> ToEftPosDeviceViewModelList(this List<EftPosDeviceDto> modelList)
        {
            if (modelList == null)
            {
                return [];
            }

            List<EftPosDeviceViewModel> viewModelList = [];
            foreach (EftPosDeviceDto eftPosDeviceDto in modelList)
            {
                // All nine device fields are copied directly, with no lookup or conversion.
                viewModelList.Add(new EftPosDeviceViewModel
                {
                    Channel = eftPosDeviceDto.Channel,
                    Description = eftPosDeviceDto.Description,
                    Device = eftPosDeviceDto.Device,
                    DeviceID = eftPosDeviceDto.DeviceID,
                    TerminalID = eftPosDeviceDto.TerminalID,
                    IsA1098A1155 = eftPosDeviceDto.IsA1098A1155, 
                    NspCode = eftPosDeviceDto.NspCode,
                    AcquirerID = eftPosDeviceDto.AcquirerID,
                    SourceCode = eftPosDeviceDto.SourceCode,
                });
            }
            return viewModelList;
        }
    }
}
