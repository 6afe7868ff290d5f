// Stands in for Blazorise's Button, CloseButton, Icon and BarIcon as GalteNo uses them.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Blazorise;

/// <summary>button.btn; type="button" unless Type is Submit, so buttons inside an EditForm do not submit it.</summary>
public class Button : BaseComponent
{
    [Parameter] public EventCallback<MouseEventArgs> Clicked { get; set; }
    [Parameter] public ButtonType Type { get; set; }
    [Parameter] public Color Color { get; set; }
    [Parameter] public bool Outline { get; set; }
    [Parameter] public Size? Size { get; set; }
    [Parameter] public bool Disabled { get; set; }
    [Parameter] public bool PreventDefaultOnSubmit { get; set; }

    protected override string Tag => "button";

    protected override string OwnClass => "btn"
        + (Color == null ? "" : Outline ? " btn-outline-" + Color.Name : " btn-" + Color.Name)
        + (Size == Blazorise.Size.Large ? " btn-lg" : "");

    protected override void BuildAttributes(RenderTreeBuilder builder)
    {
        builder.AddAttribute(10, "type", Type == ButtonType.Submit ? "submit" : "button");
        builder.AddAttribute(11, "disabled", Disabled);
        if (Clicked.HasDelegate)
            builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, e => Clicked.InvokeAsync(e)));
    }
}

/// <summary>button.btn-close. Without its own Clicked it closes the Modal it sits in.</summary>
public class CloseButton : BaseComponent
{
    [CascadingParameter] internal Modal ParentModal { get; set; }
    [Parameter] public EventCallback<MouseEventArgs> Clicked { get; set; }

    protected override string Tag => "button";
    protected override string OwnClass => "btn-close";

    protected override void BuildAttributes(RenderTreeBuilder builder)
    {
        builder.AddAttribute(10, "type", "button");
        builder.AddAttribute(11, "aria-label", "Close");
        builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
    }

    private async Task OnClick(MouseEventArgs e)
    {
        if (Clicked.HasDelegate)
            await Clicked.InvokeAsync(e);
        else if (ParentModal != null)
            await ParentModal.Hide();
    }

    protected override void BuildContent(RenderTreeBuilder builder) { }
}

/// <summary>i.fas.fa-*; Name is an IconName or a "fa-..." string.</summary>
public class Icon : BaseComponent
{
    [Parameter] public object Name { get; set; }
    [Parameter] public IconSize? IconSize { get; set; }

    protected override string Tag => "i";
    protected override string OwnClass => Css.Icon(Name) + (Css.IconSize(IconSize) is { } size ? " " + size : "");
}

/// <summary>The icon of a bar or dropdown toggle.</summary>
public class BarIcon : BaseComponent
{
    [Parameter] public object IconName { get; set; }

    protected override string Tag => "i";
    protected override string OwnClass => Css.Icon(IconName);
}
