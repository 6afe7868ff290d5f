// Stands in for Blazorise's validation components (Validations, Validation, Feedback, ValidationError,
// ValidationSummary) and Blazorise.FluentValidation's handler: ValidateAll() checks each Validation's field with the
// app's FluentValidation validator for the model.
using System.Linq.Expressions;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.Extensions.DependencyInjection;

namespace Blazorise;

/// <summary>Checks one field of a model and returns its error messages.</summary>
internal interface IValidationHandler
{
    IEnumerable<string> Validate(object model, string fieldName);
}

public class Validations : ComponentBase
{
    private readonly List<Validation> _validations = new();

    [Inject] private IServiceProvider Services { get; set; }
    [Parameter] public ValidationMode Mode { get; set; }
    [Parameter] public object Model { get; set; }
    [Parameter] public Type HandlerType { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }

    internal void Add(Validation validation) => _validations.Add(validation);

    internal void Remove(Validation validation) => _validations.Remove(validation);

    /// <summary>Validates every field; true when all are valid.</summary>
    public Task<bool> ValidateAll()
    {
        var handler = (IValidationHandler)ActivatorUtilities.GetServiceOrCreateInstance(Services, HandlerType);
        var valid = true;
        foreach (var validation in _validations.ToList())
            valid &= validation.Validate(handler, Model);
        return Task.FromResult(valid);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CascadingValue<Validations>>(0);
        builder.AddComponentParameter(1, "Value", this);
        builder.AddComponentParameter(2, "IsFixed", true);
        builder.AddComponentParameter(3, "ChildContent", ChildContent);
        builder.CloseComponent();
    }
}

/// <summary>One validated field: the input inside names it through its bound expression.</summary>
public class Validation : ComponentBase, IDisposable
{
    private List<string> _messages = new();

    [CascadingParameter] internal Validations Parent { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }

    internal string FieldName { get; private set; }

    internal bool IsInvalid => _messages.Count > 0;

    internal IReadOnlyList<string> Messages => _messages;

    /// <summary>Raised after a validation, so the input and its error message redraw.</summary>
    internal event Action StatusChanged;

    protected override void OnInitialized() => Parent?.Add(this);

    internal void SetField(LambdaExpression expression)
    {
        if (expression?.Body is MemberExpression member)
            FieldName = member.Member.Name;
    }

    internal bool Validate(IValidationHandler handler, object model)
    {
        _messages = FieldName == null || model == null ? new() : handler.Validate(model, FieldName).ToList();
        StatusChanged?.Invoke();
        return _messages.Count == 0;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<CascadingValue<Validation>>(0);
        builder.AddComponentParameter(1, "Value", this);
        builder.AddComponentParameter(2, "IsFixed", true);
        builder.AddComponentParameter(3, "ChildContent", ChildContent);
        builder.CloseComponent();
    }

    public void Dispose() => Parent?.Remove(this);
}

public class Feedback : ComponentBase
{
    [Parameter] public RenderFragment ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder) => builder.AddContent(0, ChildContent);
}

/// <summary>div.invalid-feedback with the field's messages, shown while it is invalid.</summary>
public class ValidationError : ComponentBase, IDisposable
{
    [CascadingParameter] internal Validation ParentValidation { get; set; }

    protected override void OnInitialized()
    {
        if (ParentValidation != null)
            ParentValidation.StatusChanged += StateHasChanged;
    }

    public void Dispose()
    {
        if (ParentValidation != null)
            ParentValidation.StatusChanged -= StateHasChanged;
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (ParentValidation?.IsInvalid != true)
            return;
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "invalid-feedback d-block");
        builder.AddContent(2, string.Join(" ", ParentValidation.Messages));
        builder.CloseElement();
    }
}

/// <summary>GalteNo places it outside any Validations, so it never has messages to list.</summary>
public class ValidationSummary : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder) { }
}
