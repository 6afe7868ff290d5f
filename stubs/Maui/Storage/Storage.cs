// Stand-in for Microsoft.Maui.Storage: FileSystem.AppDataDirectory is the data folder named by the environment
// variable GALTENO_DATA (default ./appdata), created on first use; Preferences (Get<T>/Set<T>) and SecureStorage
// (GetAsync/SetAsync/Remove) keep their values in preferences.json and securestorage.json there, so they
// survive restarts as on the device.
using System.Globalization;

namespace Microsoft.Maui.Storage;

public static class FileSystem
{
    public static string AppDataDirectory =>
        Directory.CreateDirectory(Path.GetFullPath(Environment.GetEnvironmentVariable("GALTENO_DATA") ?? "appdata")).FullName;
}

public sealed class Preferences
{
    private readonly AppDataStore _store = new("preferences.json");

    public static Preferences Default { get; } = new();

    public T Get<T>(string key, T defaultValue) => _store.Get(key) is { } value
        ? (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture)
        : defaultValue;

    public void Set<T>(string key, T value) => _store.Set(key, Convert.ToString(value, CultureInfo.InvariantCulture) ?? "");
}

public sealed class SecureStorage
{
    private readonly AppDataStore _store = new("securestorage.json");

    public static SecureStorage Default { get; } = new();

    public Task<string?> GetAsync(string key) => Task.FromResult(_store.Get(key));

    public Task SetAsync(string key, string value)
    {
        _store.Set(key, value);
        return Task.CompletedTask;
    }

    public bool Remove(string key) => _store.Remove(key);
}
