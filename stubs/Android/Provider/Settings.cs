// Stand-in for Android.Provider.Settings.Secure: ANDROID_ID is the device's 16-hex-digit id; here it is
// taken from the environment variable GALTENO_ANDROID_ID (default below).
using Android.Content;

namespace Android.Provider;

public static class Settings
{
    public static class Secure
    {
        public const string AndroidId = "android_id";

        public static string? GetString(ContentResolver? resolver, string? name) => name == AndroidId
            ? Environment.GetEnvironmentVariable("GALTENO_ANDROID_ID") ?? "9f3c2a7b41d05e68"
            : null;
    }
}
