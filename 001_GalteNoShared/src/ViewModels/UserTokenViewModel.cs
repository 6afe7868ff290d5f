/*
 * Stores a login response together with the username and password, and round-trips them through
 * System.Text.Json. The JsonConstructor builds instances during deserialization. The string
 * constructor parses JSON and copies the three values. GetJson serializes a fresh copy.
 */
using GalteNo.Shared.Dtos.Login;
using GalteNo.Shared.Dtos.Server;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace GalteNo.Shared.ViewModels;

public class UserTokenViewModel
{
    [JsonInclude] public ServerResponseDto<LoginResultResponseDto> LoginResponse { get; private set; }
    [JsonInclude] public string Username { get; private set; }
    [JsonInclude] public string Password { get; private set; }

    [JsonConstructor]
    public UserTokenViewModel(ServerResponseDto<LoginResultResponseDto> loginResponse, string username, string password)
    {
        LoginResponse = loginResponse;
        Username = username;
        Password = password;
    }

    public UserTokenViewModel(string json)
    {
        var jsonBytes = Encoding.UTF8.GetBytes(json);
        // Invalid JSON makes Deserialize throw a JsonException. A literal null yields null, and
        // the next line then throws.
        var userToken = JsonSerializer.Deserialize<UserTokenViewModel>(jsonBytes);

        LoginResponse = userToken!.LoginResponse;
        Username = userToken.Username;
        Password = userToken.Password;
    }

    public string GetJson()
    {
        var settings = new UserTokenViewModel(LoginResponse, Username, Password);
        return JsonSerializer.Serialize(settings);
    }
}
