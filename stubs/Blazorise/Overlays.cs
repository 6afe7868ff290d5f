// Stands in for Blazorise's Modal and Offcanvas families: Show()/Hide(), the Closing veto, backdrop and Escape closing,
// Bootstrap 5 markup. Content stays rendered while hidden (as Blazorise's default), so references inside stay valid.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Blazorise;

/// <summary>Given to Modal.Closing; setting Cancel keeps the modal open.</summary>
public class ModalClosingEventArgs : EventArgs
{
    /// <summary>
    /// The stub's arguments carry only Cancel, unlike Blazorise's, which also give a CloseReason
    /// telling how the modal was asked to close.
    /// </summary>
    public bool Cancel { get; set; }
}

public class Modal : BaseComponent
{
    private bool _visible;

    [Parameter] public bool Animated { get; set; } = true;
    [Parameter] public Func<ModalClosingEventArgs, Task> Closing { get; set; }

    public Task Show()
    {
        _visible = true;
        return InvokeAsync(StateHasChanged);
    }

    /// <summary>Runs Closing first; the modal stays open if the handler sets Cancel.</summary>
    public async Task Hide()
    {
        if (Closing != null)
        {
            var args = new ModalClosingEventArgs();
            await Closing(args);
            if (args.Cancel)
                return;
        }

        _visible = false;
        await InvokeAsync(StateHasChanged);
    }

    protected override string StyleValue => _visible ? "display:block;" + Style : Style;

    protected override string OwnClass => "modal" + (Animated ? " fade" : "") + (_visible ? " show" : "");

    protected override void BuildAttributes(RenderTreeBuilder builder)
    {
        builder.AddAttribute(10, "tabindex", "-1");
        if (_visible)
        {
            builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Hide));
            builder.AddAttribute(13, "onkeydown", EventCallback.Factory.Create<KeyboardEventArgs>(this, e => e.Key == "Escape" ? Hide() : Task.CompletedTask));
        }
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CascadingValue<Modal>>(30);
        builder.AddComponentParameter(31, "Value", this);
        builder.AddComponentParameter(32, "IsFixed", true);
        builder.AddComponentParameter(33, "ChildContent", (RenderFragment)base.BuildRenderTree);
        builder.CloseComponent();
        if (_visible)
        {
            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "modal-backdrop fade show");
            builder.CloseElement();
        }
    }
}

/// <summary>div.modal-dialog > div.modal-content. Clicks inside do not reach the backdrop.</summary>
public class ModalContent : BaseComponent
{
    [Parameter] public bool Centered { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "modal-dialog" + (Centered ? " modal-dialog-centered" : ""));
        builder.AddEventStopPropagationAttribute(2, "onclick", true);
        builder.OpenElement(3, "div");
        builder.AddMultipleAttributes(4, Attributes);
        builder.AddAttribute(5, "class", "modal-content " + ClassNames());
        builder.AddAttribute(6, "style", Style);
        builder.AddContent(7, ChildContent);
        builder.CloseElement();
        builder.CloseElement();
    }
}

public class ModalHeader : BaseComponent
{
    protected override string OwnClass => "modal-header";
}

public class ModalTitle : BaseComponent
{
    protected override string Tag => "h5";
    protected override string OwnClass => "modal-title";
}

public class ModalBody : BaseComponent
{
    protected override string OwnClass => "modal-body";
}

public class ModalFooter : BaseComponent
{
    protected override string OwnClass => "modal-footer";
}

public class Offcanvas : BaseComponent
{
    private bool _visible;

    [Parameter] public Placement Placement { get; set; }
    [Parameter] public bool ShowBackdrop { get; set; }

    public Task Show()
    {
        _visible = true;
        return InvokeAsync(StateHasChanged);
    }

    public Task Hide()
    {
        _visible = false;
        return InvokeAsync(StateHasChanged);
    }

    /// <summary>
    /// Any Placement other than End gives offcanvas-start here, so Top and Bottom also open from
    /// the start edge, unlike Blazorise, which renders offcanvas-top and offcanvas-bottom.
    /// </summary>
    protected override string OwnClass => "offcanvas offcanvas-" + (Placement == Placement.End ? "end" : "start") + (_visible ? " show" : "");

    protected override void BuildAttributes(RenderTreeBuilder builder) => builder.AddAttribute(10, "tabindex", "-1");

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        base.BuildRenderTree(builder);
        if (_visible && ShowBackdrop)
        {
            builder.OpenElement(30, "div");
            builder.AddAttribute(31, "class", "offcanvas-backdrop fade show");
            builder.AddAttribute(32, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, Hide));
            builder.CloseElement();
        }
    }
}

public class OffcanvasHeader : BaseComponent
{
    protected override string OwnClass => "offcanvas-header";
}

public class OffcanvasBody : BaseComponent
{
    protected override string OwnClass => "offcanvas-body";
}
