// Stands in for Blazorise's input components as GalteNo uses them: TextEdit, MemoEdit, NumericEdit, NumericPicker,
// Switch, Check, RadioGroup/Radio. Values reach the parent on "change" unless Immediate (per component, else the
// global BlazoriseOptions.Immediate) asks for every keystroke. Inside a Validation they take its field and error state.
using System.Globalization;
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;

namespace Blazorise;

/// <summary>An input bound to one value: renders the element, then its child content (Feedback) beside it.</summary>
public abstract class InputComponent<TValue> : BaseComponent, IDisposable
{
    private ElementReference _element;

    [Inject] private IServiceProvider Services { get; set; }
    [CascadingParameter] internal Validation ParentValidation { get; set; }
    [Parameter] public bool? Immediate { get; set; }
    [Parameter] public string Placeholder { get; set; }
    [Parameter] public bool Disabled { get; set; }

    protected abstract TValue CurrentValue { get; }
    protected abstract LambdaExpression BoundExpression { get; }
    protected abstract Task SetValue(TValue value);

    /// <summary>Text shown in the element for a value.</summary>
    protected virtual string Format(TValue value) => value?.ToString();

    /// <summary>Reads the element's text; false keeps the old value.</summary>
    protected abstract bool TryParse(string text, out TValue value);

    protected virtual string InputType => "text";

    protected bool IsImmediate => Immediate ?? Services?.GetService<BlazoriseOptions>()?.Immediate ?? true;

    protected override void OnInitialized()
    {
        if (ParentValidation == null)
            return;
        ParentValidation.SetField(BoundExpression);
        ParentValidation.StatusChanged += StateHasChanged;
    }

    public void Dispose()
    {
        if (ParentValidation != null)
            ParentValidation.StatusChanged -= StateHasChanged;
    }

    protected virtual string ControlClass => "form-control";

    protected override string Tag => "input";
    protected override string OwnClass => ControlClass + (ParentValidation?.IsInvalid == true ? " is-invalid" : "");

    protected override void BuildAttributes(RenderTreeBuilder builder)
    {
        if (Tag == "input")
            builder.AddAttribute(10, "type", InputType);
        builder.AddAttribute(11, "placeholder", Placeholder);
        builder.AddAttribute(12, "disabled", Disabled);
        builder.AddAttribute(13, "value", Format(CurrentValue));
        builder.AddAttribute(14, IsImmediate ? "oninput" : "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChanged));
        builder.SetUpdatesAttributeName("value");
        builder.AddElementReferenceCapture(15, element => _element = element);
    }

    private Task OnChanged(ChangeEventArgs e) =>
        TryParse(e.Value?.ToString(), out var value) ? SetValue(value) : Task.CompletedTask;

    protected override void BuildContent(RenderTreeBuilder builder) { }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        base.BuildRenderTree(builder);
        builder.AddContent(40, ChildContent);
    }

    /// <summary>Moves the focus to the element; does nothing before the element is rendered.</summary>
    public async Task Focus(bool focus = true)
    {
        // Focus(false) does nothing in this stub. In Blazorise the argument only chooses whether
        // to scroll to the element, and the focus moves either way.
        if (focus && _element.Context != null)
            await _element.FocusAsync();
    }
}

public class TextEdit : InputComponent<string>
{
    [Parameter] public string Text { get; set; }
    [Parameter] public EventCallback<string> TextChanged { get; set; }
    [Parameter] public Expression<Func<string>> TextExpression { get; set; }
    [Parameter] public TextRole Role { get; set; }

    protected override string InputType => Role == TextRole.Password ? "password" : "text";
    protected override string CurrentValue => Text;
    protected override LambdaExpression BoundExpression => TextExpression;

    protected override Task SetValue(string value)
    {
        Text = value;
        return TextChanged.InvokeAsync(value);
    }

    protected override bool TryParse(string text, out string value)
    {
        value = text;
        return true;
    }
}

/// <summary>A textarea with the TextEdit parameters.</summary>
public class MemoEdit : TextEdit
{
    protected override string Tag => "textarea";
}

public class NumericEdit<TValue> : InputComponent<TValue>
{
    [Parameter] public TValue Value { get; set; }
    [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
    [Parameter] public Expression<Func<TValue>> ValueExpression { get; set; }

    protected override string InputType => "number";
    protected override TValue CurrentValue => Value;
    protected override LambdaExpression BoundExpression => ValueExpression;

    protected override string Format(TValue value) => BindConverter.FormatValue(value, CultureInfo.InvariantCulture)?.ToString();

    protected override Task SetValue(TValue value)
    {
        Value = value;
        return ValueChanged.InvokeAsync(value);
    }

    protected override bool TryParse(string text, out TValue value) =>
        BindConverter.TryConvertTo(text, CultureInfo.InvariantCulture, out value);
}

/// <summary>
/// A money input: shows the value with Decimals decimals after the CurrencySymbol, reads back what is typed (with or
/// without the symbol, "." or "," as decimal mark), rounds it and keeps it within Min and Max.
/// </summary>
public class NumericPicker<TValue> : InputComponent<TValue>
{
    [Parameter] public TValue Value { get; set; }
    [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
    [Parameter] public Expression<Func<TValue>> ValueExpression { get; set; }
    [Parameter] public TValue Min { get; set; }
    [Parameter] public TValue Max { get; set; }
    [Parameter] public int Decimals { get; set; } = 2;
    [Parameter] public string CurrencySymbol { get; set; }

    private bool _hasMin;
    private bool _hasMax;

    protected override TValue CurrentValue => Value;
    protected override LambdaExpression BoundExpression => ValueExpression;

    /// <summary>An unset Min or Max is no bound (a non-nullable decimal would otherwise read as 0).</summary>
    public override Task SetParametersAsync(ParameterView parameters)
    {
        _hasMin = parameters.TryGetValue<object>(nameof(Min), out var min) && min is not null;
        _hasMax = parameters.TryGetValue<object>(nameof(Max), out var max) && max is not null;
        return base.SetParametersAsync(parameters);
    }

    protected override string Format(TValue value) =>
        value is null ? "" : CurrencySymbol + Convert.ToDecimal(value).ToString("F" + Decimals, CultureInfo.InvariantCulture);

    protected override Task SetValue(TValue value)
    {
        Value = value;
        return ValueChanged.InvokeAsync(value);
    }

    protected override bool TryParse(string text, out TValue value)
    {
        text = (text ?? "").Replace(CurrencySymbol ?? "\0", "").Replace(" ", "");
        text = text.Contains('.') ? text.Replace(",", "") : text.Replace(',', '.');
        if (text.Length == 0)
        {
            value = default(TValue) is null ? default : (TValue)(object)0m;
            return true;
        }

        if (!decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out var number))
        {
            value = default;
            return false;
        }

        if (_hasMin && number < Convert.ToDecimal(Min))
            number = Convert.ToDecimal(Min);
        if (_hasMax && number > Convert.ToDecimal(Max))
            number = Convert.ToDecimal(Max);
        value = (TValue)(object)Math.Round(number, Decimals);
        return true;
    }
}

/// <summary>div.form-check with a checkbox and its label; a click on the label toggles it too.</summary>
public class Check<TValue> : BaseComponent
{
    [Parameter] public TValue Checked { get; set; }
    [Parameter] public EventCallback<TValue> CheckedChanged { get; set; }
    [Parameter] public Expression<Func<TValue>> CheckedExpression { get; set; }

    private bool IsChecked => Checked is true;

    protected virtual string CheckClass => "form-check";

    protected override string OwnClass => CheckClass;

    private Task SetChecked(bool value)
    {
        Checked = (TValue)(object)value;
        return CheckedChanged.InvokeAsync(Checked);
    }

    protected override void BuildContent(RenderTreeBuilder builder)
    {
        builder.OpenElement(20, "input");
        builder.AddAttribute(21, "class", "form-check-input");
        builder.AddAttribute(22, "type", "checkbox");
        builder.AddAttribute(24, "checked", IsChecked);
        builder.AddAttribute(25, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => SetChecked(e.Value is true)));
        builder.SetUpdatesAttributeName("checked");
        builder.CloseElement();
        builder.OpenElement(26, "label");
        builder.AddAttribute(27, "class", "form-check-label");
        builder.AddAttribute(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SetChecked(!IsChecked)));
        builder.AddContent(29, ChildContent);
        builder.CloseElement();
    }
}

/// <summary>A Check drawn as a switch.</summary>
public class Switch<TValue> : Check<TValue>
{
    protected override string CheckClass => "form-check form-switch";
}

/// <summary>Holds the checked value of the Radio buttons inside it.</summary>
[CascadingTypeParameter(nameof(TValue))]
public class RadioGroup<TValue> : BaseComponent
{
    [Parameter] public string Name { get; set; }
    [Parameter] public TValue CheckedValue { get; set; }
    [Parameter] public EventCallback<TValue> CheckedValueChanged { get; set; }

    internal Task Select(TValue value)
    {
        CheckedValue = value;
        StateHasChanged();
        return CheckedValueChanged.InvokeAsync(value);
    }

    protected override void BuildContent(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CascadingValue<RadioGroup<TValue>>>(20);
        builder.AddComponentParameter(21, "Value", this);
        builder.AddComponentParameter(22, "IsFixed", true);
        builder.AddComponentParameter(23, "ChildContent", ChildContent);
        builder.CloseComponent();
    }
}

public class Radio<TValue> : BaseComponent
{
    [CascadingParameter] internal RadioGroup<TValue> Group { get; set; }
    [Parameter] public TValue Value { get; set; }

    protected override string OwnClass => "form-check";

    protected override void BuildContent(RenderTreeBuilder builder)
    {
        var isChecked = Group != null && EqualityComparer<TValue>.Default.Equals(Group.CheckedValue, Value);
        builder.OpenElement(20, "input");
        builder.AddAttribute(21, "class", "form-check-input");
        builder.AddAttribute(22, "type", "radio");
        builder.AddAttribute(23, "name", Group?.Name);
        builder.AddAttribute(24, "checked", isChecked);
        builder.AddAttribute(25, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, () => Group?.Select(Value) ?? Task.CompletedTask));
        builder.SetUpdatesAttributeName("checked");
        builder.CloseElement();
        builder.OpenElement(26, "label");
        builder.AddAttribute(27, "class", "form-check-label");
        builder.AddAttribute(28, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Group?.Select(Value) ?? Task.CompletedTask));
        builder.AddContent(29, ChildContent);
        builder.CloseElement();
    }
}
