/*
 * Returns the device's Android ID, read from secure settings through the application context's
 * content resolver.
 */
using Android.Provider;
using GalteNo.Shared.Services.Contracts;

namespace GalteNo.Platforms.Android.Services.Device
{
    internal class AndroidDeviceInfo : IAndroidDeviceInfo
    {
        /// <inheritdoc />
        public string GetDeviceID()
        {
            return Settings.Secure.GetString(
                global::Android.App.Application.Context.ContentResolver, Settings.Secure.AndroidId);
        }
    }
}
