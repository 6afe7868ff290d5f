/*
 * Validates the connection settings model. The server and hub addresses must be dotted IPv4
 * strings, the ports must lie in 0–65535, an application must be chosen, and the remaining text
 * fields must be non-null. ValidateValue lets a form check one property at a time against these
 * same rules, and BeAnIpAddress backs both address rules.
 */
using System.Text.RegularExpressions;
using GalteNo.Helpers;
using GalteNo.Models.Entities;
using FluentValidation;
using FluentValidation.Results;

namespace GalteNo.FormValidators;

public class LoginSettingsValidator : AbstractValidator<LoginSettingsModel>
{
    public LoginSettingsValidator()
    {
        // WithMessage replaces only the message of the validator directly before it, so an empty
        // address keeps FluentValidation's default NotEmpty message.
        RuleFor(x => x.IpAddress).NotEmpty().Must(BeAnIpAddress)
            .WithMessage(StringResources.sEnterValidIPAddress);
        RuleFor(x => x.Port).NotNull().GreaterThanOrEqualTo(0).LessThanOrEqualTo(65535)
            .WithMessage(StringResources.sEnterValidPort);
        RuleFor(x => x.StationName).NotNull();
        // Besides being non-empty, the name must differ from the sChooseApplication string itself.
        RuleFor(x => x.ApplicationName).NotEmpty().NotEqual(StringResources.sChooseApplication)
            .WithMessage(StringResources.sChooseApplicationName);
        RuleFor(x => x.DatabaseAlias).NotNull();
        RuleFor(x => x.Company).NotNull();
        RuleFor(x => x.Branch).NotNull();
        RuleFor(x => x.Warehouse).NotNull();
        RuleFor(x => x.HubIpAddress).NotEmpty().Must(BeAnIpAddress)
            .WithMessage(StringResources.sEnterValidIPAddress);
        RuleFor(x => x.HubPort).GreaterThanOrEqualTo(0).LessThanOrEqualTo(65535)
            .WithMessage(StringResources.sEnterValidPort);
    }

    /// <summary>
    /// Validates a single property of the settings model and returns its error messages.
    /// </summary>
    public Func<object, string, Task<IEnumerable<string>>> ValidateValue =>
        async (model, propertyName) =>
        {
            // IncludeProperties limits the run to rules on the named property. The model argument
            // must be a LoginSettingsModel, or the cast throws.
            ValidationResult? result = await ValidateAsync(ValidationContext<LoginSettingsModel>.CreateWithOptions((LoginSettingsModel)model,
                x => x.IncludeProperties(propertyName)));
            if (result.IsValid)
                return Array.Empty<string>();

            return result.Errors.Select(e => e.ErrorMessage);
        };

    private bool BeAnIpAddress(string givenIpAddress)
    {
        

        string ipAddressPattern = @"^(?:(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)\.){3}(?:25[0-5]|2[0-4][0-9]|[01]?[0-9][0-9]?)$";

        try
        {
            Regex.Matches(givenIpAddress, ipAddressPattern, RegexOptions.IgnorePatternWhitespace);
        }
        catch (Exception ex) when (ex is ArgumentNullException || ex is ArgumentException || ex is ArgumentOutOfRangeException)
        {
            // A null address throws here, and it is reported as invalid instead of failing the
            // whole validation.
            return false;
        }

        return Regex.Matches(givenIpAddress, ipAddressPattern, RegexOptions.IgnorePatternWhitespace).Count != 0;
    }
}
