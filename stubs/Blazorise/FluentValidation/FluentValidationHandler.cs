// Stands in for Blazorise.FluentValidation: validates one property of a model with the IValidator<TModel> the app
// registered (AddValidatorsFromAssembly).
using FluentValidation;
using FluentValidation.Internal;
using Microsoft.Extensions.DependencyInjection;

namespace Blazorise.FluentValidation;

public class FluentValidationHandler : IValidationHandler
{
    private readonly IServiceProvider _services;

    public FluentValidationHandler(IServiceProvider services) => _services = services;

    public IEnumerable<string> Validate(object model, string fieldName)
    {
        if (_services.GetService(typeof(IValidator<>).MakeGenericType(model.GetType())) is not IValidator validator)
            return [];
        var context = new ValidationContext<object>(model, new PropertyChain(), new MemberNameValidatorSelector(new[] { fieldName }));
        return validator.Validate(context).Errors.Select(error => error.ErrorMessage);
    }
}

public static class FluentValidationServiceCollectionExtensions
{
    public static IServiceCollection AddBlazoriseFluentValidation(this IServiceCollection services)
    {
        services.AddTransient<FluentValidationHandler>();
        return services;
    }
}
