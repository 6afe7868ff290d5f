/*
 * Contract to log in with an ILoginModel, returning a server response that holds a
 * LoginResultResponseDto; showLoading defaults to false.
 */
using GalteNo.Shared.Dtos.Login;
using GalteNo.Shared.Dtos.Server;
using GalteNo.Shared.Models.Contracts;

namespace GalteNo.Shared.Services.Contracts
{
    public interface ILoginWebService
    {
        Task<ServerResponseDto<LoginResultResponseDto>> Login(ILoginModel loginModel, CancellationToken cancellationToken = default, bool showLoading = false);
    }
}
