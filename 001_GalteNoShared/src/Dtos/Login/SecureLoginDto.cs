/*
 * Login request body written or read with System.Text.Json under lowercase names.
 */
using System.Text.Json.Serialization;
using GalteNo.Shared.Models.Contracts;

namespace GalteNo.Shared.Dtos.Login
{
  /// <summary>
  /// As a record it compares by value, so two instances with the same fields, Password included,
  /// are equal.
  /// </summary>
  public record SecureLoginDto: ILoginModel
  {
    [JsonPropertyName("applicationname")]
    public string ApplicationName { get; set; }

    [JsonPropertyName("databasealias")]
    public string DatabaseAlias { get; set; }

    [JsonPropertyName("username")]
    public string Username { get; set; }

    [JsonPropertyName("password")]
    public string Password { get; set; }

    [JsonPropertyName("extras")]
    public string Extras { get; set; }

    [JsonPropertyName("culture")]
    public string Culture { get; set; }
  }
}
