// Stand-in for Microsoft.Maui.Devices.DeviceInfo / DevicePlatform: the app runs on Android only.
namespace Microsoft.Maui.Devices;

public static class DeviceInfo
{
    public static DevicePlatform Platform => DevicePlatform.Android;
}

public readonly record struct DevicePlatform(string Name)
{
    public static DevicePlatform Android { get; } = new("Android");
}
