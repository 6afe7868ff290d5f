/*
 * Copies the same twelve login and connection settings field by field between the stored
 * LoginSettingsModel and LoginSettingsDto, in both directions. Neither method converts any value,
 * so host, port and alias values pass through exactly as held. A property added to either type is
 * only carried over if it is also added to both methods.
 */
using GalteNo.Models.Entities;
using GalteNo.Shared.Dtos.Login;

namespace GalteNo.Models.Extensions
{
    public static class LoginSettingsModelExtension
    {
        public static LoginSettingsDto ToLoginSettingDTO(this LoginSettingsModel loginSettingsModel)
        {
            // A null model maps to a default DTO instead of null, so this method never returns
            // null.
            if (loginSettingsModel == null) return new LoginSettingsDto();

            return new LoginSettingsDto
            {
                ApplicationName = loginSettingsModel.ApplicationName,
                Branch = loginSettingsModel.Branch,
                UseItemList = loginSettingsModel.UseItemList,
                IsHotel = loginSettingsModel.IsHotel,
                Company = loginSettingsModel.Company,
                DatabaseAlias = loginSettingsModel.DatabaseAlias,
                HubIpAddress = loginSettingsModel.HubIpAddress,
                HubPort = loginSettingsModel.HubPort,
                IpAddress = loginSettingsModel.IpAddress,
                Port = loginSettingsModel.Port,
                StationName = loginSettingsModel.StationName,
                Warehouse = loginSettingsModel.Warehouse,
            };
        }

        public static LoginSettingsModel ToLoginSettingModel(this LoginSettingsDto loginSettingsModelDto)
        {
            // Uses the same null handling as the reverse mapping: a null DTO gives a
            // default-constructed model.
            if (loginSettingsModelDto == null) return new LoginSettingsModel();

            return new LoginSettingsModel
            {
                ApplicationName = loginSettingsModelDto.ApplicationName,
                Branch = loginSettingsModelDto.Branch,
                IsHotel = loginSettingsModelDto.IsHotel,
                UseItemList= loginSettingsModelDto.UseItemList,
                Company = loginSettingsModelDto.Company,
                DatabaseAlias = loginSettingsModelDto.DatabaseAlias,
                HubIpAddress = loginSettingsModelDto.HubIpAddress,
                HubPort = loginSettingsModelDto.HubPort,
                IpAddress = loginSettingsModelDto.IpAddress,
                Port = loginSettingsModelDto.Port,
                StationName = loginSettingsModelDto.StationName,
                Warehouse = loginSettingsModelDto.Warehouse,
            };
        }
    }
}
