// Stands in for Blazorise's BaseComponent: the styling parameters every GalteNo call site may set, turned into
// Bootstrap 5 classes, and the unmatched HTML attributes (onclick, hidden, id, a stray "Color" or "Columns" string) put
// on the root element.
using Blazorise.Extensions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Blazorise;

public abstract class BaseComponent : ComponentBase
{
    [Parameter] public string Class { get; set; }
    [Parameter] public string Style { get; set; }
    [Parameter] public IFluentSpacing Margin { get; set; }
    [Parameter] public IFluentSpacing Padding { get; set; }
    [Parameter] public IFluentFlex Flex { get; set; }
    [Parameter] public IFluentGap Gap { get; set; }
    [Parameter] public IFluentDisplay Display { get; set; }
    [Parameter] public IFluentSizing Width { get; set; }
    [Parameter] public IFluentPosition Position { get; set; }
    [Parameter] public TextColor TextColor { get; set; }
    [Parameter] public Background Background { get; set; }
    [Parameter] public IFluentTextSize TextSize { get; set; }
    [Parameter] public TextWeight TextWeight { get; set; }
    [Parameter] public TextAlignment TextAlignment { get; set; }
    [Parameter] public Shadow Shadow { get; set; }
    [Parameter] public Visibility Visibility { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }
    [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> Attributes { get; set; }

    protected virtual string Tag => "div";

    protected virtual string StyleValue => Style;

    /// <summary>The component's own classes, before the utility classes and the caller's Class.</summary>
    protected virtual string OwnClass => null;

    /// <summary>Lets a component render its own attributes, events and content inside the root element.</summary>
    protected virtual void BuildContent(RenderTreeBuilder builder) => builder.AddContent(20, ChildContent);

    protected virtual void BuildAttributes(RenderTreeBuilder builder) { }

    protected string ClassNames()
    {
        var classes = new List<string>
        {
            OwnClass,
            Margin?.Class(),
            Padding?.Class(),
            Flex?.Class(),
            Gap?.Class(),
            Display?.Class(),
            Width?.Class(),
            Position?.Class(),
            TextColor == null ? null : "text-" + TextColor.Name,
            Background == null ? null : "bg-" + Background.Name,
            TextSize?.Class(),
            Css.Weight(TextWeight),
            TextAlignment == TextAlignment.Center ? "text-center" : null,
            Shadow == Shadow.Large ? "shadow-lg" : null,
            Visibility switch { Visibility.Visible => "visible", Visibility.Invisible => "invisible", _ => null },
            Class,
        };
        return classes.JoinClassNames();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, Tag);
        builder.AddMultipleAttributes(1, Attributes);
        builder.AddAttribute(2, "class", ClassNames());
        builder.AddAttribute(3, "style", StyleValue);
        BuildAttributes(builder);
        BuildContent(builder);
        builder.CloseElement();
    }
}
