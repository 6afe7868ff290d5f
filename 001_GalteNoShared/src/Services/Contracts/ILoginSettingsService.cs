/*
 * Contract to save and load LoginSettingsDto asynchronously; each call returns the settings inside
 * a ResponseResult and accepts optional cancellation.
 */
using GalteNo.Shared.Dtos.Login;
using GalteNo.Shared.Models;
using System.Threading.Tasks;

namespace GalteNo.Shared.Services.Contracts
{
    public interface ILoginSettingsService
    {
        Task<ResponseResult<LoginSettingsDto>> SaveLoginSettingsAsync(LoginSettingsDto loginSettingsDto, CancellationToken cancellationToken = default);
        Task<ResponseResult<LoginSettingsDto>> GetLoginSettingsAsync(CancellationToken cancellationToken = default);
    }
}
