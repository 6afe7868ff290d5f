// Stands in for Blazorise's layout and typography components used by GalteNo (Div, Span, Text, Strong, Paragraph,
// Heading, Row, Column, Grid, Divider, Layout*, Field*, Card*, Badge): Bootstrap 5 markup only.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Blazorise;

public class Div : BaseComponent { }

public class Span : BaseComponent
{
    protected override string Tag => "span";
}

public class Text : BaseComponent
{
    protected override string Tag => "span";
}

public class Strong : BaseComponent
{
    protected override string Tag => "strong";
}

public class Paragraph : BaseComponent
{
    protected override string Tag => "p";
}

public class Heading : BaseComponent
{
    [Parameter] public HeadingSize Size { get; set; } = HeadingSize.Is1;

    protected override string Tag => "h" + (int)Size;
}

/// <summary>What Row and Grid tell the columns inside them: in a Grid, columns size with g-col-*.</summary>
internal sealed class ColumnContainer
{
    public static readonly ColumnContainer InRow = new() { IsGrid = false };
    public static readonly ColumnContainer InGrid = new() { IsGrid = true };

    public bool IsGrid { get; private init; }
}

public class Row : BaseComponent
{
    [Parameter] public int? HorizontalGutter { get; set; }
    [Parameter] public int? VerticalGutter { get; set; }

    protected override string OwnClass => "row"
        + (HorizontalGutter.HasValue ? $" gx-{HorizontalGutter}" : "")
        + (VerticalGutter.HasValue ? $" gy-{VerticalGutter}" : "");

    protected override void BuildContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CascadingValue<ColumnContainer>>(20);
        builder.AddComponentParameter(21, "Value", ColumnContainer.InRow);
        builder.AddComponentParameter(22, "IsFixed", true);
        builder.AddComponentParameter(23, "ChildContent", ChildContent);
        builder.CloseComponent();
    }
}

public class Grid : BaseComponent
{
    [Parameter] public IFluentGridColumns Columns { get; set; }

    protected override string OwnClass => "grid" + (Columns == null ? "" : " " + Columns.Class());

    protected override void BuildContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CascadingValue<ColumnContainer>>(20);
        builder.AddComponentParameter(21, "Value", ColumnContainer.InGrid);
        builder.AddComponentParameter(22, "IsFixed", true);
        builder.AddComponentParameter(23, "ChildContent", ChildContent);
        builder.CloseComponent();
    }
}

public class Column : BaseComponent
{
    [CascadingParameter] internal ColumnContainer Container { get; set; }
    [Parameter] public IFluentColumn ColumnSize { get; set; }

    protected override string OwnClass
    {
        get
        {
            var inGrid = Container?.IsGrid == true;
            return ColumnSize == null ? (inGrid ? "g-col" : "col") : ColumnSize.Class(inGrid);
        }
    }
}

/// <summary>
/// Always renders a solid rule. Blazorise's Divider takes a DividerType for other styles, but this
/// stub has no such parameter.
/// </summary>
public class Divider : BaseComponent
{
    protected override string Tag => "hr";
    protected override string OwnClass => "divider divider-solid";
    protected override void BuildContent(RenderTreeBuilder builder) { }
}

public class Layout : BaseComponent
{
    protected override string OwnClass => "b-layout";
}

public class LayoutHeader : BaseComponent
{
    protected override string Tag => "header";
    protected override string OwnClass => "b-layout-header";
}

public class LayoutContent : BaseComponent
{
    protected override string Tag => "main";
    protected override string OwnClass => "b-layout-content";
}

public class LayoutFooter : BaseComponent
{
    protected override string Tag => "footer";
    protected override string OwnClass => "b-layout-footer";
}

public class Field : BaseComponent
{
    [Parameter] public bool Horizontal { get; set; }

    protected override string OwnClass => Horizontal ? "mb-3 row" : "mb-3";
}

public class FieldLabel : BaseComponent
{
    protected override string Tag => "label";
    protected override string OwnClass => "form-label";
}

public class FieldBody : BaseComponent
{
    [Parameter] public IFluentColumn ColumnSize { get; set; }

    protected override string OwnClass => ColumnSize?.Class();
}

public class Card : BaseComponent
{
    [Parameter] public bool WhiteText { get; set; }

    protected override string OwnClass => WhiteText ? "card text-white" : "card";
}

public class CardHeader : BaseComponent
{
    protected override string OwnClass => "card-header";
}

public class CardBody : BaseComponent
{
    protected override string OwnClass => "card-body";
}

public class CardTitle : BaseComponent
{
    [Parameter] public int? Size { get; set; }

    protected override string Tag => "h" + (Size ?? 5);
    protected override string OwnClass => "card-title";
}

public class CardText : BaseComponent
{
    protected override string Tag => "p";
    protected override string OwnClass => "card-text";
}

public class CardImage : BaseComponent
{
    [Parameter] public string Source { get; set; }
    [Parameter] public string Alt { get; set; }

    protected override string Tag => "img";
    protected override string OwnClass => "card-img-top";

    protected override void BuildAttributes(RenderTreeBuilder builder)
    {
        builder.AddAttribute(10, "src", Source);
        builder.AddAttribute(11, "alt", Alt);
    }

    protected override void BuildContent(RenderTreeBuilder builder) { }
}

public class Badge : BaseComponent
{
    [Parameter] public Color Color { get; set; }
    [Parameter] public bool Pill { get; set; }

    protected override string Tag => "span";
    protected override string OwnClass => "badge" + (Color == null ? "" : " text-bg-" + Color.Name) + (Pill ? " rounded-pill" : "");
}
