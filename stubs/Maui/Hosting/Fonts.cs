// Stand-in for MAUI's font registration (ConfigureFonts / IFontCollection.AddFont). Fonts are native MAUI
// resources; the Blazor UI does not use them, so they are ignored.
namespace Microsoft.Maui.Hosting;

public interface IFontCollection
{
    IFontCollection AddFont(string filename, string? alias = null);
}

public static class FontsMauiAppBuilderExtensions
{
    public static MauiAppBuilder ConfigureFonts(this MauiAppBuilder builder, Action<IFontCollection> configureDelegate)
    {
        configureDelegate(new FontCollection());
        return builder;
    }

    private sealed class FontCollection : IFontCollection
    {
        public IFontCollection AddFont(string filename, string? alias = null) => this;
    }
}
