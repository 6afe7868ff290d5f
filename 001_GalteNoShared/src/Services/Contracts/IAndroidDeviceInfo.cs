/*
 * Contract returning a device identifier string for the Android platform.
 */
namespace GalteNo.Shared.Services.Contracts
{
    public interface IAndroidDeviceInfo
    {
        string GetDeviceID();
    }
}
