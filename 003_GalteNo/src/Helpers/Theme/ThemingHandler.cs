/*
 * Fills a Blazorise theme's color, text-color and background options from stored preferences, and
 * sets the app's default UI culture from a stored language tag. The IsDarkMode flag picks between
 * keys prefixed BrightMode. and DarkMode., and every color falls back to a built-in hex value when
 * its key was never saved. The theme passed in is changed in place and nothing is returned. The
 * two methods share no state, so they can be called in either order.
 */
using System.Globalization;
using Blazorise;

namespace GalteNo.Helpers.Theme;

public static class ThemingHandler
{
    /// <summary>
    /// Each branch replaces all three option objects wholesale, so values set earlier on the old
    /// objects are lost rather than merged.
    /// </summary>
    public static void SetThemeFromPreferences(Blazorise.Theme Theme)
    {
        // A missing IsDarkMode key reads as false, so a fresh install takes the bright branch.
        if (!Preferences.Default.Get<bool>("IsDarkMode", false))
        {
            // Example: with nothing saved, Primary becomes #2A9D8F; once BrightMode.Primary holds
            // a value, that value is used instead.
            Theme.ColorOptions = new ThemeColorOptions
            {
                Primary = Preferences.Default.Get("BrightMode.Primary", "#2A9D8F"),
                Secondary = Preferences.Default.Get("BrightMode.Secondary", "#dedede"),
                Success = Preferences.Default.Get("BrightMode.Success", "#000000"),
                Info = Preferences.Default.Get("BrightMode.Info", "#333333"),
                Warning = Preferences.Default.Get("BrightMode.Warning", "#ffc409"),
                Danger = Preferences.Default.Get("BrightMode.Danger", "#eb445a"),
                Light = Preferences.Default.Get("BrightMode.Light", "#333333"),
                Dark = Preferences.Default.Get("BrightMode.Dark", "#ffffff"),
                Link = Preferences.Default.Get("BrightMode.Link", "#333333")
            };
            
            // Text colors read their own Text-prefixed keys, so changing a color key above does
            // not change the text colors.
            Theme.TextColorOptions = new ThemeTextColorOptions
            {
                Primary = Preferences.Default.Get("BrightMode.TextPrimary", "#333333"),
                Secondary = Preferences.Default.Get("BrightMode.TextSecondary", "#2A9D8F"),
                Dark = Preferences.Default.Get("BrightMode.TextDark", "#ffffff"),
                Success = Preferences.Default.Get("BrightMode.TextSuccess", "#006D77"),
                Light = Preferences.Default.Get("BrightMode.TextLight", "#666666")
            };
            
            // Most background slots reuse the BrightMode color keys, so one saved value sets both
            // the color and the background of that slot.
            Theme.BackgroundOptions = new ThemeBackgroundOptions
            {
                Body = Preferences.Default.Get("BrightMode.BackGround.Body", "#f4f5f8"),
                Light = Preferences.Default.Get("BrightMode.BackGround.Body", "#f4f5f8"),
                Primary = Preferences.Default.Get("BrightMode.Primary", "#34d399"),
                Secondary = Preferences.Default.Get("BrightMode.Secondary", "#3dc2ff"),
                Success = Preferences.Default.Get("BrightMode.Success", "#000000"),
                Info = Preferences.Default.Get("BrightMode.Info", "#333333"),
                Warning = Preferences.Default.Get("BrightMode.Warning", "#ffc409"),
                Danger = Preferences.Default.Get("BrightMode.Danger", "#eb445a"),
                Dark = Preferences.Default.Get("BrightMode.Dark", "#fff")
            };
            
            
        }
        else
        {
            // The dark branch mirrors the bright one, using DarkMode keys and its own fallbacks.
            Theme.ColorOptions = new Blazorise.ThemeColorOptions
            {
                Primary = Preferences.Default.Get("DarkMode.Primary", "#000000"),
                Secondary = Preferences.Default.Get("DarkMode.Secondary", "#000000"),
                Success = Preferences.Default.Get("DarkMode.Success", "#FF0000"),
                Info =Preferences.Default.Get("DarkMode.Info", "#000000"),
                Warning =Preferences.Default.Get("DarkMode.Warning", "#000000"),
                Danger =Preferences.Default.Get("DarkMode.Danger", "#000000"),
                Light =Preferences.Default.Get("DarkMode.Light", "#000000"),
                Dark =Preferences.Default.Get("DarkMode.Dark", "#000000"),
                Link =Preferences.Default.Get("DarkMode.Link", "#000000")
            };
            
            Theme.TextColorOptions = new ThemeTextColorOptions
            {
                Primary = Preferences.Default.Get("DarkMode.TextPrimary", "#ffffff"),
                Secondary = Preferences.Default.Get("DarkMode.TextSecondary", "#2A9D8F"),
                Dark = Preferences.Default.Get("DarkMode.TextDark", "#333333"),
                Success = Preferences.Default.Get("DarkMode.TextSuccess", "#006D77"),
                Light = Preferences.Default.Get("DarkMode.TextLight", "#bbbbbb")
            };
            
            // Muted is fixed to black here and cannot be changed through preferences.
            Theme.BackgroundOptions = new ThemeBackgroundOptions
            {
                Body = Preferences.Default.Get("DarkMode.BackGround.Body", "#000000"),
                Dark = Preferences.Default.Get("DarkMode.Dark", "#111111"),
                Primary = Preferences.Default.Get("DarkMode.Primary", "#000000"),
                Secondary = Preferences.Default.Get("DarkMode.Secondary", "#000000"),
                Success = Preferences.Default.Get("DarkMode.Success", "#FF0000"),
                Info = Preferences.Default.Get("DarkMode.Info", "#000000"),
                Warning = Preferences.Default.Get("DarkMode.Warning", "#000000"),
                Danger = Preferences.Default.Get("DarkMode.Danger", "#000000"),
                Light = Preferences.Default.Get("DarkMode.Light", "#000000"),
                Muted = "#000000"
            };
            
        }
    }
    
    /// <summary>
    /// The saved Language tag, defaulting to en-US, is passed to CultureInfo, which can throw for
    /// an invalid name.
    /// </summary>
    public static void SetLanguage()
    {
        // Only the default UI culture changes; a thread that has set its own UI culture keeps it.
        CultureInfo.DefaultThreadCurrentUICulture = new CultureInfo(Preferences.Default.Get("Language", "en-US"));
    }
}
