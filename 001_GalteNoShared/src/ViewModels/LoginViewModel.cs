/*
 * Holds the login form's username and password, both starting as empty strings.
 */
using System.ComponentModel.DataAnnotations;

namespace GalteNo.Shared.ViewModels;

public class LoginViewModel
{
    [Display(Name = "Username")]
    public string Username { get; set; } = string.Empty;

    [DataType(DataType.Password)]
    public string Password { get; set; } = string.Empty;
}
