// Stands in for Blazorise's colour classes and enums: only the values GalteNo uses, with their Bootstrap 5 classes.
namespace Blazorise;

/// <summary>Button/badge colour: btn-{Name}, btn-outline-{Name}, text-bg-{Name}. A class so that null means "none".</summary>
public sealed class Color
{
    private Color(string name) => Name = name;

    public string Name { get; }

    public static Color Primary { get; } = new("primary");
    public static Color Secondary { get; } = new("secondary");
    public static Color Success { get; } = new("success");
    public static Color Info { get; } = new("info");
    public static Color Danger { get; } = new("danger");
}

/// <summary>text-{Name}.</summary>
public sealed class TextColor
{
    private TextColor(string name) => Name = name;

    public string Name { get; }

    public static TextColor Primary { get; } = new("primary");
    public static TextColor Success { get; } = new("success");
    public static TextColor Danger { get; } = new("danger");
    public static TextColor Light { get; } = new("light");
    public static TextColor Dark { get; } = new("dark");
    public static TextColor White { get; } = new("white");
}

/// <summary>bg-{Name}.</summary>
public sealed class Background
{
    private Background(string name) => Name = name;

    public string Name { get; }

    public static Background Primary { get; } = new("primary");
    public static Background Success { get; } = new("success");
    public static Background Warning { get; } = new("warning");
    public static Background Light { get; } = new("light");
    public static Background Dark { get; } = new("dark");
}

public enum TextWeight { Default, Light, SemiBold, Bold }

public enum TextAlignment { Default, Center }

public enum Shadow { Default, Large }

public enum Visibility { Default, Visible, Invisible }

public enum Size { Large }

public enum IconSize { ExtraSmall, Large, x3 }

public enum HeadingSize { Is1 = 1, Is3 = 3, Is5 = 5 }

public enum Placement { Start, End }

public enum Direction { Default, Up }

public enum ButtonType { Button, Submit }

public enum TextRole { Text, Password }

public enum ToasterPlacement { Default }

public enum ValidationMode { Manual }

/// <summary>
/// The icons GalteNo shows. Three call sites cast numbers: (IconName)108 is the euro sign, 111 the warning triangle,
/// 207 the pen.
/// </summary>
public enum IconName
{
    ArrowLeft, Backspace, Ban, Bars, Bed, Book, Bookmark, Briefcase, Building, Calendar, CalendarCheck, Check, CheckCircle,
    CommentDots, CreditCard, Delete, Dollar, DollarSign, Euro, Exclamation, ExchangeAlt, Filter, Fire, Flag, Hashtag, Key,
    LeftLong, Link, List, MoreVertical, Phone, Plus, PlusCircle, Print, Receipt, RightLong, Search, SignOutAlt, Sync, User,
    Users, Utensils,
    EuroSign = 108,
    ExclamationTriangle = 111,
    Pen = 207,
}

internal static class Css
{
    public static string Weight(TextWeight weight) => weight switch
    {
        TextWeight.Light => "fw-light",
        TextWeight.SemiBold => "fw-semibold",
        TextWeight.Bold => "fw-bold",
        _ => null,
    };

    /// <summary>Font Awesome class of an icon name, or of a "fa-..." string (BarIcon), with the solid style.</summary>
    public static string Icon(object name) => name switch
    {
        IconName.Delete => "fas fa-trash",
        IconName.MoreVertical => "fas fa-ellipsis-v",
        IconName.Euro => "fas fa-euro-sign",
        IconName.Dollar => "fas fa-dollar-sign",
        IconName icon => "fas fa-" + Kebab(icon.ToString()),
        string s => "fas " + s,
        _ => null,
    };

    private static string Kebab(string name) =>
        string.Concat(name.Select((c, i) => char.IsUpper(c) && i > 0 ? "-" + char.ToLowerInvariant(c) : char.ToLowerInvariant(c).ToString()));

    public static string IconSize(IconSize? size) => size switch
    {
        Blazorise.IconSize.ExtraSmall => "fa-xs",
        Blazorise.IconSize.Large => "fa-lg",
        Blazorise.IconSize.x3 => "fa-3x",
        _ => null,
    };
}
