// Stands in for Blazorise's fluent utility builders (Margin, Padding, Flex, Gap, Display, Width, Position, ColumnSize,
// GridColumns, TextSize): only the chains GalteNo writes, each turning into its Bootstrap 5 utility classes.
namespace Blazorise;

/// <summary>Something that renders as CSS classes. In a Grid, column sizes use the g-col prefix.</summary>
public interface IFluentClass
{
    string Class(bool inGrid = false);
}

/// <summary>A list of class rules: each is a value with an optional side/axis and breakpoint.</summary>
internal abstract class FluentRules : IFluentClass
{
    protected sealed class Rule
    {
        public string Value;
        public string Side;
        public string Breakpoint;
    }

    protected readonly List<Rule> Rules = new();

    protected Rule Last => Rules.Count > 0 ? Rules[^1] : null;

    protected void Add(string value) => Rules.Add(new Rule { Value = value });

    public abstract string Class(bool inGrid = false);

    protected static string Bp(string breakpoint) => string.IsNullOrEmpty(breakpoint) ? "" : breakpoint + "-";
}

public interface IFluentSpacing : IFluentClass { }

/// <summary>
/// Sides and sizes take no breakpoint in this stub; Blazorise spacing chains also accept breakpoint
/// steps such as OnMobile, OnTablet and OnDesktop.
/// </summary>
public interface IFluentSpacingFromSide : IFluentSpacing
{
    IFluentSpacingWithSize FromTop { get; }
    IFluentSpacingWithSize FromBottom { get; }
    IFluentSpacingWithSize FromStart { get; }
    IFluentSpacingWithSize FromEnd { get; }
    IFluentSpacingWithSize OnX { get; }
    IFluentSpacingWithSize OnY { get; }
}

public interface IFluentSpacingWithSize : IFluentSpacing
{
    IFluentSpacingFromSide Is0 { get; }
    IFluentSpacingFromSide Is1 { get; }
    IFluentSpacingFromSide Is2 { get; }
    IFluentSpacingFromSide Is3 { get; }
    IFluentSpacingFromSide Is4 { get; }
    IFluentSpacingFromSide Is5 { get; }
}

/// <summary>m-1, mt-2, mx-auto, ps-1 ... The prefix belongs to the value, whatever parameter receives it.</summary>
internal sealed class FluentSpacing : FluentRules, IFluentSpacingFromSide, IFluentSpacingWithSize
{
    private readonly string _prefix;

    public FluentSpacing(string prefix) => _prefix = prefix;

    private FluentSpacing Side(string side)
    {
        Last.Side = side;
        return this;
    }

    private FluentSpacing Size(string size)
    {
        Add(size);
        return this;
    }

    public IFluentSpacingWithSize FromTop => Side("t");
    public IFluentSpacingWithSize FromBottom => Side("b");
    public IFluentSpacingWithSize FromStart => Side("s");
    public IFluentSpacingWithSize FromEnd => Side("e");
    public IFluentSpacingWithSize OnX => Side("x");
    public IFluentSpacingWithSize OnY => Side("y");
    public IFluentSpacingFromSide Is0 => Size("0");
    public IFluentSpacingFromSide Is1 => Size("1");
    public IFluentSpacingFromSide Is2 => Size("2");
    public IFluentSpacingFromSide Is3 => Size("3");
    public IFluentSpacingFromSide Is4 => Size("4");
    public IFluentSpacingFromSide Is5 => Size("5");
    public IFluentSpacingFromSide IsAuto => Size("auto");

    public override string Class(bool inGrid = false) =>
        string.Join(" ", Rules.Select(r => $"{_prefix}{r.Side}-{r.Value}"));
}

public static class Margin
{
    public static IFluentSpacingFromSide Is0 => new FluentSpacing("m").Is0;
    public static IFluentSpacingFromSide Is1 => new FluentSpacing("m").Is1;
    public static IFluentSpacingFromSide Is2 => new FluentSpacing("m").Is2;
    public static IFluentSpacingFromSide Is3 => new FluentSpacing("m").Is3;
    public static IFluentSpacingFromSide Is4 => new FluentSpacing("m").Is4;
    public static IFluentSpacingFromSide Is5 => new FluentSpacing("m").Is5;
    public static IFluentSpacingFromSide IsAuto => new FluentSpacing("m").IsAuto;
}

public static class Padding
{
    public static IFluentSpacingFromSide Is0 => new FluentSpacing("p").Is0;
    public static IFluentSpacingFromSide Is1 => new FluentSpacing("p").Is1;
    public static IFluentSpacingFromSide Is2 => new FluentSpacing("p").Is2;
    public static IFluentSpacingFromSide Is3 => new FluentSpacing("p").Is3;
    public static IFluentSpacingFromSide Is4 => new FluentSpacing("p").Is4;
    public static IFluentSpacingFromSide Is5 => new FluentSpacing("p").Is5;
}

public interface IFluentFlex : IFluentClass
{
    IFluentFlexJustifyContent JustifyContent { get; }
    IFluentFlexAlignItems AlignItems { get; }
}

public interface IFluentFlexJustifyContent
{
    IFluentFlex Start { get; }
    IFluentFlex Center { get; }
    IFluentFlex Between { get; }
}

public interface IFluentFlexAlignItems
{
    IFluentFlex Start { get; }
    IFluentFlex Center { get; }
}

public interface IFluentFlexGrow
{
    IFluentFlex Is1 { get; }
}

/// <summary>JustifyContent, AlignItems, Row and Column bring d-flex; Grow does not.</summary>
internal sealed class FluentFlex : IFluentFlex, IFluentFlexJustifyContent, IFluentFlexAlignItems, IFluentFlexGrow
{
    private readonly List<string> _classes = new();
    private string _pending;

    private FluentFlex Flexed(string pending)
    {
        if (!_classes.Contains("d-flex"))
            _classes.Insert(0, "d-flex");
        _pending = pending;
        return this;
    }

    private FluentFlex Value(string value)
    {
        _classes.Add(_pending + value);
        return this;
    }

    internal static FluentFlex Of(string cls)
    {
        var flex = new FluentFlex();
        flex._classes.Add("d-flex");
        flex._classes.Add(cls);
        return flex;
    }

    public IFluentFlexJustifyContent JustifyContent => Flexed("justify-content-");
    public IFluentFlexAlignItems AlignItems => Flexed("align-items-");
    IFluentFlex IFluentFlexJustifyContent.Start => Value("start");
    IFluentFlex IFluentFlexJustifyContent.Center => Value("center");
    public IFluentFlex Between => Value("between");
    IFluentFlex IFluentFlexAlignItems.Start => Value("start");
    IFluentFlex IFluentFlexAlignItems.Center => Value("center");
    public IFluentFlex Is1 => Value("1");

    internal IFluentFlexGrow Grow()
    {
        _pending = "flex-grow-";
        return this;
    }

    public string Class(bool inGrid = false) => string.Join(" ", _classes);
}

public static class Flex
{
    public static IFluentFlexJustifyContent JustifyContent => new FluentFlex().JustifyContent;
    public static IFluentFlexAlignItems AlignItems => new FluentFlex().AlignItems;
    public static IFluentFlex Row => FluentFlex.Of("flex-row");
    public static IFluentFlex Column => FluentFlex.Of("flex-column");
    public static IFluentFlexGrow Grow => new FluentFlex().Grow();
}

public interface IFluentGap : IFluentClass { }

public interface IFluentDisplay : IFluentClass { }

public interface IFluentSizing : IFluentClass { }

public interface IFluentTextSize : IFluentClass { }

/// <summary>One fixed class, for the families whose values are single words.</summary>
internal sealed class FluentClass : IFluentGap, IFluentDisplay, IFluentSizing, IFluentTextSize
{
    private readonly string _class;

    public FluentClass(string cls) => _class = cls;

    public string Class(bool inGrid = false) => _class;
}

public static class Gap
{
    public static IFluentGap Is0 => new FluentClass("gap-0");
    public static IFluentGap Is1 => new FluentClass("gap-1");
    public static IFluentGap Is2 => new FluentClass("gap-2");
    public static IFluentGap Is3 => new FluentClass("gap-3");
}

public static class Display
{
    public static IFluentDisplay Flex => new FluentClass("d-flex");
    public static IFluentDisplay Block => new FluentClass("d-block");
}

public static class Width
{
    public static IFluentSizing Is100 => new FluentClass("w-100");
}

/// <summary>fs-xs ... fs-xl are defined in blazorise.css; Heading1 is Bootstrap's fs-1.</summary>
public static class TextSize
{
    public static IFluentTextSize ExtraSmall => new FluentClass("fs-xs");
    public static IFluentTextSize Small => new FluentClass("fs-sm");
    public static IFluentTextSize Medium => new FluentClass("fs-md");
    public static IFluentTextSize Large => new FluentClass("fs-lg");
    public static IFluentTextSize ExtraLarge => new FluentClass("fs-xl");
    public static IFluentTextSize Heading1 => new FluentClass("fs-1");
}

public interface IFluentPosition : IFluentClass
{
    IFluentPositionEdge Top { get; }
    IFluentPositionEdge Bottom { get; }
    IFluentPositionEdge Start { get; }
    IFluentPositionEdge End { get; }
    IFluentPositionTranslate Translate { get; }
}

public interface IFluentPositionEdge
{
    IFluentPosition Is0 { get; }
    IFluentPosition Is50 { get; }
}

public interface IFluentPositionTranslate
{
    IFluentPosition Middle { get; }
}

internal sealed class FluentPosition : IFluentPosition, IFluentPositionEdge, IFluentPositionTranslate
{
    private readonly List<string> _classes = new();
    private string _pending;

    public FluentPosition(string type) => _classes.Add("position-" + type);

    private FluentPosition Pending(string pending)
    {
        _pending = pending;
        return this;
    }

    private FluentPosition Value(string value)
    {
        _classes.Add(_pending + value);
        return this;
    }

    public IFluentPositionEdge Top => Pending("top-");
    public IFluentPositionEdge Bottom => Pending("bottom-");
    public IFluentPositionEdge Start => Pending("start-");
    public IFluentPositionEdge End => Pending("end-");
    public IFluentPositionTranslate Translate => Pending("translate-");
    public IFluentPosition Is0 => Value("0");
    public IFluentPosition Is50 => Value("50");
    public IFluentPosition Middle => Value("middle");

    public string Class(bool inGrid = false) => string.Join(" ", _classes);
}

public static class Position
{
    public static IFluentPosition Relative => new FluentPosition("relative");
    public static IFluentPosition Absolute => new FluentPosition("absolute");
    public static IFluentPosition Fixed => new FluentPosition("fixed");
}

public interface IFluentColumn : IFluentClass
{
    IFluentColumn Is1 { get; }
    IFluentColumn Is2 { get; }
    IFluentColumn Is4 { get; }
    IFluentColumn Is6 { get; }
    IFluentColumn Is12 { get; }
    IFluentColumn OnMobile { get; }
    IFluentColumn OnTablet { get; }
    IFluentColumn OnDesktop { get; }
}

/// <summary>col-N, col-sm-N, col-md-N; inside a Grid g-col-N.</summary>
internal sealed class FluentColumn : FluentRules, IFluentColumn
{
    internal FluentColumn Size(string size)
    {
        Add(size);
        return this;
    }

    private FluentColumn On(string breakpoint)
    {
        Last.Breakpoint = breakpoint;
        return this;
    }

    public IFluentColumn Is1 => Size("1");
    public IFluentColumn Is2 => Size("2");
    public IFluentColumn Is4 => Size("4");
    public IFluentColumn Is6 => Size("6");
    public IFluentColumn Is12 => Size("12");
    public IFluentColumn OnMobile => On(null);
    public IFluentColumn OnTablet => On("sm");
    public IFluentColumn OnDesktop => On("md");

    public override string Class(bool inGrid = false) =>
        string.Join(" ", Rules.Select(r => $"{(inGrid ? "g-col" : "col")}-{Bp(r.Breakpoint)}{r.Value}"));
}

public static class ColumnSize
{
    public static IFluentColumn Is1 => new FluentColumn().Size("1");
    public static IFluentColumn Is2 => new FluentColumn().Size("2");
    public static IFluentColumn Is3 => new FluentColumn().Size("3");
    public static IFluentColumn Is4 => new FluentColumn().Size("4");
    public static IFluentColumn Is5 => new FluentColumn().Size("5");
    public static IFluentColumn Is6 => new FluentColumn().Size("6");
    public static IFluentColumn Is8 => new FluentColumn().Size("8");
    public static IFluentColumn Is10 => new FluentColumn().Size("10");
    public static IFluentColumn Is11 => new FluentColumn().Size("11");
    public static IFluentColumn Is12 => new FluentColumn().Size("12");
    public static IFluentColumn IsAuto => new FluentColumn().Size("auto");
}

public interface IFluentGridColumns : IFluentClass
{
    IFluentGridColumns Are2 { get; }
    IFluentGridColumns OnMobile { get; }
    IFluentGridColumns OnDesktop { get; }
}

/// <summary>g-cols-N, g-cols-md-N (defined in blazorise.css).</summary>
internal sealed class FluentGridColumns : FluentRules, IFluentGridColumns
{
    internal FluentGridColumns Are(string count)
    {
        Add(count);
        return this;
    }

    private FluentGridColumns On(string breakpoint)
    {
        Last.Breakpoint = breakpoint;
        return this;
    }

    public IFluentGridColumns Are2 => Are("2");
    public IFluentGridColumns OnMobile => On(null);
    public IFluentGridColumns OnDesktop => On("md");

    public override string Class(bool inGrid = false) =>
        string.Join(" ", Rules.Select(r => $"g-cols-{Bp(r.Breakpoint)}{r.Value}"));
}

public static class GridColumns
{
    public static IFluentGridColumns Are2 => new FluentGridColumns().Are("2");
    public static IFluentGridColumns Are3 => new FluentGridColumns().Are("3");
    public static IFluentGridColumns Are5 => new FluentGridColumns().Are("5");
}
