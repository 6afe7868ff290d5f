// Stands in for Blazorise's Theme and ThemeProvider: the colour options GalteNo sets, written out as a <style> that
// overrides Bootstrap's colours (GalteNo's palettes deliberately swap Bootstrap's meanings), plus the stand-in's own CSS.
using System.Globalization;
using System.Text;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Blazorise;

/// <summary>
/// Holds only the three colour groups the app sets. Blazorise's Theme also has many other settings,
/// such as IsGradient and IsRounded, which this stub does not have.
/// </summary>
public class Theme
{
    public ThemeColorOptions ColorOptions { get; set; }
    public ThemeTextColorOptions TextColorOptions { get; set; }
    public ThemeBackgroundOptions BackgroundOptions { get; set; }
}

public class ThemeColorOptions
{
    public string Primary { get; set; }
    public string Secondary { get; set; }
    public string Success { get; set; }
    public string Info { get; set; }
    public string Warning { get; set; }
    public string Danger { get; set; }
    public string Light { get; set; }
    public string Dark { get; set; }
    public string Link { get; set; }
}

public class ThemeTextColorOptions
{
    public string Primary { get; set; }
    public string Secondary { get; set; }
    public string Success { get; set; }
    public string Light { get; set; }
    public string Dark { get; set; }
}

public class ThemeBackgroundOptions
{
    public string Body { get; set; }
    public string Primary { get; set; }
    public string Secondary { get; set; }
    public string Success { get; set; }
    public string Info { get; set; }
    public string Warning { get; set; }
    public string Danger { get; set; }
    public string Light { get; set; }
    public string Dark { get; set; }
    public string Muted { get; set; }
}

public class ThemeProvider : ComponentBase
{
    [Parameter] public Theme Theme { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // Emits the blazorise.css link itself. With Blazorise, the page links that stylesheet
        // separately and ThemeProvider renders no link.
        builder.OpenElement(0, "link");
        builder.AddAttribute(1, "rel", "stylesheet");
        builder.AddAttribute(2, "href", "_content/Blazorise/blazorise.css");
        builder.CloseElement();
        builder.OpenElement(3, "style");
        builder.AddContent(4, ThemeCss(Theme));
        builder.CloseElement();
        builder.AddContent(5, ChildContent);
    }

    /// <summary>CSS for the colours set in the theme; unset colours keep Bootstrap's.</summary>
    private static string ThemeCss(Theme theme)
    {
        var css = new StringBuilder();
        if (theme?.ColorOptions is { } colors)
        {
            foreach (var (name, value) in Pairs(colors))
            {
                css.Append($":root{{--bs-{name}:{value};{Rgb(name, value)}}}");
                css.Append($".btn-{name}{{--bs-btn-bg:{value};--bs-btn-border-color:{value};--bs-btn-hover-bg:{value};--bs-btn-hover-border-color:{value};--bs-btn-active-bg:{value};--bs-btn-active-border-color:{value};--bs-btn-disabled-bg:{value};--bs-btn-disabled-border-color:{value};}}");
                css.Append($".btn-outline-{name}{{--bs-btn-color:{value};--bs-btn-border-color:{value};--bs-btn-hover-bg:{value};--bs-btn-hover-border-color:{value};--bs-btn-active-bg:{value};--bs-btn-active-border-color:{value};}}");
                css.Append($".text-bg-{name}{{background-color:{value}!important;}}");
            }

            if (colors.Primary != null)
                css.Append($".form-check-input:checked{{background-color:{colors.Primary};border-color:{colors.Primary};}}");
        }

        if (theme?.TextColorOptions is { } texts)
            foreach (var (name, value) in Pairs(texts))
                css.Append($".text-{name}{{color:{value}!important;}}");

        if (theme?.BackgroundOptions is { } backgrounds)
        {
            foreach (var (name, value) in Pairs(backgrounds).Where(p => p.Name != "body"))
                css.Append($".bg-{name}{{background-color:{value}!important;}}");
            if (backgrounds.Body != null)
                css.Append($"body{{background-color:{backgrounds.Body};}}");
        }

        return css.ToString();
    }

    private static IEnumerable<(string Name, string Value)> Pairs(object options) =>
        options.GetType().GetProperties()
            .Select(p => (Name: p.Name.ToLowerInvariant(), Value: p.GetValue(options) as string))
            .Where(p => !string.IsNullOrWhiteSpace(p.Value));

    private static string Rgb(string name, string value)
    {
        var hex = value.TrimStart('#');
        if (value[0] != '#' || hex.Length != 6 || !int.TryParse(hex, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out var rgb))
            return "";
        return $"--bs-{name}-rgb:{(rgb >> 16) & 255},{(rgb >> 8) & 255},{rgb & 255};";
    }
}
