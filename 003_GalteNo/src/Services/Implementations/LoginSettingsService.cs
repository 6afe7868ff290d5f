/*
 * Keeps one login settings record through the repository and returns it as a DTO. Save copies the
 * DTO into a new model, inserts it when the repository has no first record, and otherwise takes
 * the existing record's Id and updates it, so this service never writes a second record. Both
 * methods put failures into ResponseResult.ErrorMessage instead of throwing. Save also shows any
 * error through the notification service; Get leaves that to the caller.
 */
using GalteNo.Models.Entities;
using GalteNo.Models.Extensions;
using GalteNo.Repositories.Contracts;
using GalteNo.Shared.Dtos.Login;
using GalteNo.Shared.Models;
using GalteNo.Shared.Services.Contracts;

namespace GalteNo.Services.Implementations
{
    public class LoginSettingsService : ILoginSettingsService
    {
        private IRepository<LoginSettingsModel> _loginSettingsRepository;
        private IMessageNotificationService _notificationService { get; set; }

        public LoginSettingsService(IRepository<LoginSettingsModel> loginSettingsRepository, IMessageNotificationService notificationService)
        {
            _loginSettingsRepository = loginSettingsRepository;
            _notificationService = notificationService;
        }
        public async Task<ResponseResult<LoginSettingsDto>> SaveLoginSettingsAsync(LoginSettingsDto loginSettingsDto, CancellationToken cancellationToken = default)
        {
            var responseResult = new ResponseResult<LoginSettingsDto>();
            try
            {
                // The model is built new rather than loaded, so every stored field is overwritten
                // by the DTO values, empty ones included.
                LoginSettingsModel loginSettingsModel = new LoginSettingsModel();
                loginSettingsModel.IpAddress = loginSettingsDto.IpAddress;
                loginSettingsModel.Port = loginSettingsDto.Port;
                loginSettingsModel.IsHotel = loginSettingsDto.IsHotel;
                loginSettingsModel.UseItemList = loginSettingsDto.UseItemList;
                loginSettingsModel.ApplicationName = loginSettingsDto.ApplicationName;
                loginSettingsModel.StationName = loginSettingsDto.StationName;
                loginSettingsModel.DatabaseAlias = loginSettingsDto.DatabaseAlias;
                loginSettingsModel.Company = loginSettingsDto.Company;
                loginSettingsModel.Branch = loginSettingsDto.Branch;
                loginSettingsModel.Warehouse = loginSettingsDto.Warehouse;
                loginSettingsModel.HubIpAddress = loginSettingsDto.HubIpAddress;
                loginSettingsModel.HubPort = loginSettingsDto.HubPort;
                // Only the first record is consulted, both to choose between insert and update and
                // to get the Id.
                var settings = await _loginSettingsRepository.GetFirstOrDefaultAsync();
                if (settings == null)
                {
                    var result = await _loginSettingsRepository.InsertAsync(loginSettingsModel);
                    responseResult.Data = result.ToLoginSettingDTO();
                    return responseResult;

                }

                // Carrying over the stored Id makes UpdateAsync replace the existing record
                // instead of adding another.
                var id = settings.Id;
                loginSettingsModel.Id = id;
                var updatedSettings = await _loginSettingsRepository.UpdateAsync(loginSettingsModel);
                responseResult.Data = updatedSettings.ToLoginSettingDTO();
                return responseResult;

            }
            catch (Exception ex)
            {
                responseResult.ErrorMessage = ex.Message;
                return responseResult;
            }
            finally
            {
                // Runs after both the success return and the catch return, so an exception message
                // set in the catch is shown to the user before the caller receives the result.
                await responseResult.ShowErrorIfExists(_notificationService);
            }
        }

        public async Task<ResponseResult<LoginSettingsDto>> GetLoginSettingsAsync(CancellationToken cancellationToken = default)
        {
            var responseResult = new ResponseResult<LoginSettingsDto>();
            try
            {
                var model = await _loginSettingsRepository.GetFirstOrDefaultAsync();
                if (model != null)
                {
                    responseResult.Data = model.ToLoginSettingDTO();
                }
                else
                {
                    // A missing record is reported as an error with Data left unset, so callers
                    // should check the error before using Data.
                    responseResult.ErrorMessage = StringResources.sCouldNotGetLoginSettings;
                }

                return responseResult;
            }
            catch (Exception ex)
            {
                responseResult.ErrorMessage = ex.Message;
                return responseResult;
            }
        }
    }
}
