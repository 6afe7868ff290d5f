// Stand-in for Android.Net.Uri: Parse keeps the string as given (no validation, like Android), and
// GetQueryParameter decodes the value (%XX and '+' as space).
namespace Android.Net;

public sealed class Uri
{
    private readonly string _text;

    private Uri(string text) => _text = text;

    public static Uri Parse(string uriString) => new(uriString);

    public string? Scheme => _text.IndexOf(':') is var i and > 0 ? _text[..i] : null;

    public string? Host
    {
        get
        {
            var start = _text.IndexOf("://", StringComparison.Ordinal);
            if (start < 0)
            {
                return null;
            }
            var rest = _text[(start + 3)..];
            var end = rest.IndexOfAny(['/', '?', '#']);
            // Any port or user info stays in the host here, unlike Android's getHost, which
            // returns the host alone.
            return end < 0 ? rest : rest[..end];
        }
    }

    public string? GetQueryParameter(string key)
    {
        var q = _text.IndexOf('?');
        if (q < 0)
        {
            return null;
        }
        foreach (var pair in _text[(q + 1)..].Split('&'))
        {
            var eq = pair.IndexOf('=');
            var name = eq < 0 ? pair : pair[..eq];
            if (name == key)
            {
                return eq < 0 ? "" : System.Uri.UnescapeDataString(pair[(eq + 1)..].Replace('+', ' '));
            }
        }
        return null;
    }

    public override string ToString() => _text;
}
