/*
 * Rejects a login view model whose username or password is empty, and gives both failures the same
 * mandatory-field message.
 */
using GalteNo.Helpers;
using GalteNo.Shared.ViewModels;
using FluentValidation;
using FluentValidation.Results;

namespace GalteNo.FormValidators;

public class LoginFormValidator : AbstractValidator<LoginViewModel>
{
    public LoginFormValidator()
    {
        RuleFor(x => x.Username).NotEmpty().WithMessage(StringResources.sFieldMandatory);
        RuleFor(x => x.Password).NotEmpty().WithMessage(StringResources.sFieldMandatory);
    }
}
