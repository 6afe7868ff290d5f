/*
 * Contract for navigating by page name, plus login navigation and layout setup.
 */
namespace GalteNo.Shared.Services.Contracts;

public interface ICustomNavigationManager
{
    Task NavigateTo(string pageName);

    Task NavigateToLogin(string pageName);

    void Initialize(object mainLayout);
}
