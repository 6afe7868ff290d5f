// Stands in for Blazorise's Dropdown, Tabs, Steps, Accordion and Collapse families as GalteNo uses them.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Blazorise;

/// <summary>Renders its content with itself cascaded, so the parts inside can find it.</summary>
public abstract class ParentComponent<TSelf> : BaseComponent where TSelf : ParentComponent<TSelf>
{
    protected override void BuildContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CascadingValue<TSelf>>(20);
        builder.AddComponentParameter(21, "Value", (TSelf)this);
        builder.AddComponentParameter(22, "IsFixed", true);
        builder.AddComponentParameter(23, "ChildContent", (RenderFragment)BuildInner);
        builder.CloseComponent();
    }

    protected virtual void BuildInner(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
}

/// <summary>div.dropdown. VisibleChanged fires once per open and once per close.</summary>
public class Dropdown : ParentComponent<Dropdown>
{
    [Parameter] public Direction Direction { get; set; }
    [Parameter] public bool Disabled { get; set; }
    [Parameter] public EventCallback<bool> VisibleChanged { get; set; }

    internal bool Visible { get; private set; }

    /// <summary>
    /// Every Direction other than Up renders as plain dropdown in this stub, whereas Blazorise also
    /// maps Start and End to Bootstrap's dropstart and dropend.
    /// </summary>
    protected override string OwnClass => (Direction == Direction.Up ? "dropup" : "dropdown") + (Visible ? " show" : "");

    internal Task Toggle() => SetVisible(!Visible);

    internal async Task SetVisible(bool visible)
    {
        if (visible == Visible || (visible && Disabled))
            return;
        Visible = visible;
        StateHasChanged();
        await VisibleChanged.InvokeAsync(visible);
    }

    protected override void BuildInner(RenderTreeBuilder builder)
    {
        builder.AddContent(0, ChildContent);
        if (Visible)
        {
            // A click anywhere outside the menu closes it.
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "style", "position:fixed;inset:0;z-index:999;");
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SetVisible(false)));
            builder.CloseElement();
        }
    }
}

public class DropdownToggle : BaseComponent
{
    [CascadingParameter] internal Dropdown ParentDropdown { get; set; }
    [Parameter] public Color Color { get; set; }

    protected override string Tag => "button";
    protected override string OwnClass => "btn" + (Color == null ? "" : " btn-" + Color.Name) + " dropdown-toggle" + (ParentDropdown?.Visible == true ? " show" : "");

    protected override void BuildAttributes(RenderTreeBuilder builder)
    {
        builder.AddAttribute(10, "type", "button");
        builder.AddAttribute(11, "disabled", ParentDropdown?.Disabled == true);
        builder.AddAttribute(12, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ParentDropdown?.Toggle() ?? Task.CompletedTask));
    }
}

public class DropdownMenu : BaseComponent
{
    [CascadingParameter] internal Dropdown ParentDropdown { get; set; }

    protected override string OwnClass => "dropdown-menu" + (ParentDropdown?.Visible == true ? " show" : "");

    // data-bs-popper lets Bootstrap's CSS place the menu (below, or above in a dropup) without Popper.
    protected override void BuildAttributes(RenderTreeBuilder builder) => builder.AddAttribute(10, "data-bs-popper", "static");
}

/// <summary>.dropdown-item; a click runs Clicked and closes the menu.</summary>
public class DropdownItem : BaseComponent
{
    [CascadingParameter] internal Dropdown ParentDropdown { get; set; }
    [Parameter] public EventCallback<object> Clicked { get; set; }
    [Parameter] public bool Active { get; set; }

    protected override string Tag => "button";
    protected override string OwnClass => "dropdown-item" + (Active ? " active" : "");

    protected override void BuildAttributes(RenderTreeBuilder builder)
    {
        builder.AddAttribute(10, "type", "button");
        builder.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
    }

    private async Task OnClick()
    {
        await Clicked.InvokeAsync(null);
        if (ParentDropdown != null)
            await ParentDropdown.SetVisible(false);
    }
}

/// <summary>ul.nav.nav-tabs of Tab items; the tab named SelectedTab (or last clicked) is active.</summary>
public class Tabs : ParentComponent<Tabs>
{
    private string _selected;
    private string _lastParameter;

    [Parameter] public string SelectedTab { get; set; }
    [Parameter] public RenderFragment Items { get; set; }

    internal string Selected => _selected;

    protected override void OnParametersSet()
    {
        if (SelectedTab != _lastParameter)
            _selected = _lastParameter = SelectedTab;
    }

    protected override string Tag => "ul";
    protected override string OwnClass => "nav nav-tabs";

    protected override void BuildInner(RenderTreeBuilder builder) => builder.AddContent(0, Items);

    internal void Select(string name)
    {
        // Only the stub's own selection changes here, and no SelectedTabChanged is raised, unlike
        // Blazorise's Tabs, which reports a tab click back to a bound SelectedTab.
        _selected = name;
        StateHasChanged();
    }
}

public class Tab : BaseComponent
{
    [CascadingParameter] internal Tabs ParentTabs { get; set; }
    [Parameter] public string Name { get; set; }
    [Parameter] public EventCallback<MouseEventArgs> Clicked { get; set; }

    protected override string Tag => "li";
    protected override string OwnClass => "nav-item";

    protected override void BuildContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(20, "a");
        builder.AddAttribute(21, "class", "nav-link" + (ParentTabs?.Selected == Name ? " active" : ""));
        builder.AddAttribute(22, "href", "#");
        builder.AddEventPreventDefaultAttribute(23, "onclick", true);
        builder.AddAttribute(24, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, OnClick));
        builder.AddContent(25, ChildContent);
        builder.CloseElement();
    }

    private async Task OnClick(MouseEventArgs e)
    {
        ParentTabs?.Select(Name);
        await Clicked.InvokeAsync(e);
    }
}

/// <summary>Given to Steps.NavigationAllowed. Indices are 1-based; 0 and 0 on the first selection.</summary>
public class StepNavigationContext
{
    public int CurrentStepIndex { get; set; }
    public int NextStepIndex { get; set; }
}

/// <summary>
/// ul.steps of Step items, then the StepPanels. NavigationAllowed is asked before every move (a click on a step, or
/// NextStep()); a SelectedStep set by the parent is taken as it is.
/// </summary>
public class Steps : ParentComponent<Steps>
{
    private readonly List<string> _names = new();
    private string _selected;
    private string _lastParameter;
    private bool _initialised;

    [Parameter] public string SelectedStep { get; set; }
    [Parameter] public EventCallback<string> SelectedStepChanged { get; set; }
    [Parameter] public Func<StepNavigationContext, bool> NavigationAllowed { get; set; }
    [Parameter] public RenderFragment Items { get; set; }
    [Parameter] public RenderFragment Content { get; set; }

    internal string Selected => _selected;

    protected override void OnParametersSet()
    {
        if (!_initialised)
        {
            _initialised = true;
            _lastParameter = SelectedStep;
            if (NavigationAllowed?.Invoke(new StepNavigationContext()) != false)
                _selected = SelectedStep;
        }
        else if (SelectedStep != _lastParameter)
        {
            _selected = _lastParameter = SelectedStep;
        }
    }

    internal int IndexOf(string name) => _names.IndexOf(name) + 1;

    internal void Register(string name)
    {
        if (!_names.Contains(name))
        {
            _names.Add(name);
            InvokeAsync(StateHasChanged);
        }
    }

    internal void Unregister(string name) => _names.Remove(name);

    public Task NextStep()
    {
        var index = IndexOf(_selected);
        return index < _names.Count ? SelectStep(_names[index]) : Task.CompletedTask;
    }

    internal async Task SelectStep(string name)
    {
        var context = new StepNavigationContext { CurrentStepIndex = IndexOf(_selected), NextStepIndex = IndexOf(name) };
        if (name == _selected || NavigationAllowed?.Invoke(context) == false)
            return;
        _selected = name;
        await SelectedStepChanged.InvokeAsync(name);
        await InvokeAsync(StateHasChanged);
    }

    protected override string OwnClass => "steps-container";

    protected override void BuildInner(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "ul");
        builder.AddAttribute(1, "class", "steps");
        builder.AddContent(2, Items);
        builder.CloseElement();
        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "steps-content");
        builder.AddContent(5, Content);
        builder.CloseElement();
    }
}

/// <summary>li.step, active when selected and completed when before the selected one.</summary>
public class Step : BaseComponent, IDisposable
{
    [CascadingParameter] internal Steps ParentSteps { get; set; }
    [Parameter] public string Name { get; set; }
    [Parameter] public RenderFragment Marker { get; set; }
    [Parameter] public RenderFragment Caption { get; set; }

    protected override void OnInitialized() => ParentSteps?.Register(Name);

    protected override string Tag => "li";

    protected override string OwnClass
    {
        get
        {
            var index = ParentSteps?.IndexOf(Name) ?? 0;
            var selected = ParentSteps?.IndexOf(ParentSteps.Selected) ?? 0;
            return "step" + (index == selected ? " step-active" : index < selected ? " step-completed" : "");
        }
    }

    protected override void BuildAttributes(RenderTreeBuilder builder) =>
        builder.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ParentSteps?.SelectStep(Name) ?? Task.CompletedTask));

    protected override void BuildContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "step-container");
        builder.OpenElement(22, "div");
        builder.AddAttribute(23, "class", "step-circle");
        builder.AddContent(24, Marker);
        builder.CloseElement();
        builder.OpenElement(25, "div");
        builder.AddAttribute(26, "class", "step-text");
        builder.AddContent(27, Caption);
        builder.CloseElement();
        builder.CloseElement();
    }

    public void Dispose() => ParentSteps?.Unregister(Name);
}

/// <summary>div.step-panel, shown only for the selected step.</summary>
public class StepPanel : BaseComponent
{
    [CascadingParameter] internal Steps ParentSteps { get; set; }
    [Parameter] public string Name { get; set; }

    private bool IsActive => ParentSteps?.Selected == Name;

    protected override string OwnClass => "step-panel" + (IsActive ? " active" : "");
    protected override string StyleValue => IsActive ? Style : "display:none;" + Style;
}

/// <summary>An accordion item or a collapse: something an AccordionToggle opens and closes.</summary>
public abstract class Collapsible : BaseComponent
{
    private bool? _visible;

    [Parameter] public bool Visible { get; set; }

    /// <summary>
    /// After the first Toggle, the stored value wins, so a later Visible from the parent is ignored
    /// and no VisibleChanged is raised. Blazorise's Collapse and AccordionItem keep Visible two-way
    /// bound instead.
    /// </summary>
    internal bool IsOpen => _visible ?? Visible;

    internal void Toggle()
    {
        _visible = !IsOpen;
        StateHasChanged();
    }

    protected override void BuildContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CascadingValue<Collapsible>>(20);
        builder.AddComponentParameter(21, "Value", this);
        builder.AddComponentParameter(22, "IsFixed", true);
        builder.AddComponentParameter(23, "ChildContent", ChildContent);
        builder.CloseComponent();
    }
}

public class Accordion : BaseComponent
{
    protected override string OwnClass => "accordion";
}

public class AccordionItem : Collapsible
{
    protected override string OwnClass => "accordion-item";
}

public class AccordionHeader : BaseComponent
{
    protected override string Tag => "h2";
    protected override string OwnClass => "accordion-header";
}

public class AccordionBody : BaseComponent
{
    [CascadingParameter] internal Collapsible Parent { get; set; }

    protected override string OwnClass => "accordion-collapse collapse" + (Parent?.IsOpen == true ? " show" : "");

    protected override void BuildContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(20, "div");
        builder.AddAttribute(21, "class", "accordion-body");
        builder.AddContent(22, ChildContent);
        builder.CloseElement();
    }
}

/// <summary>button.accordion-button that opens and closes the item or collapse it sits in.</summary>
public class AccordionToggle : BaseComponent
{
    [CascadingParameter] internal Collapsible Parent { get; set; }

    protected override string Tag => "button";
    protected override string OwnClass => "accordion-button" + (Parent?.IsOpen == true ? "" : " collapsed");

    protected override void BuildAttributes(RenderTreeBuilder builder)
    {
        builder.AddAttribute(10, "type", "button");
        builder.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Parent?.Toggle()));
    }
}

public class Collapse : Collapsible
{
    protected override string OwnClass => "card";
}

public class CollapseHeader : BaseComponent
{
    protected override string OwnClass => "card-header";
}

public class CollapseBody : BaseComponent
{
    [CascadingParameter] internal Collapsible Parent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "collapse" + (Parent?.IsOpen == true ? " show" : ""));
        builder.OpenElement(2, "div");
        builder.AddMultipleAttributes(3, Attributes);
        builder.AddAttribute(4, "class", "card-body " + ClassNames());
        builder.AddAttribute(5, "style", Style);
        builder.AddContent(6, ChildContent);
        builder.CloseElement();
        builder.CloseElement();
    }
}
