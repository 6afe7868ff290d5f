// Shared by the Preferences and SecureStorage stand-ins: one JSON file of string values in
// FileSystem.AppDataDirectory, process-wide (one user per device), writes locked and saved at once.
using System.Text.Json;

namespace Microsoft.Maui.Storage;

internal sealed class AppDataStore(string fileName)
{
    private readonly object _lock = new();
    private string? _path;
    private Dictionary<string, string> _values = [];

    public string? Get(string key)
    {
        lock (_lock)
        {
            return Load().TryGetValue(key, out var value) ? value : null;
        }
    }

    public void Set(string key, string value)
    {
        lock (_lock)
        {
            Load()[key] = value;
            Save();
        }
    }

    public bool Remove(string key)
    {
        lock (_lock)
        {
            var removed = Load().Remove(key);
            Save();
            return removed;
        }
    }

    private Dictionary<string, string> Load()
    {
        var path = Path.Combine(FileSystem.AppDataDirectory, fileName);
        if (path != _path)
        {
            _path = path;
            _values = File.Exists(path)
                ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path)) ?? []
                : [];
        }
        return _values;
    }

    private void Save() => File.WriteAllText(_path!, JsonSerializer.Serialize(_values));
}
