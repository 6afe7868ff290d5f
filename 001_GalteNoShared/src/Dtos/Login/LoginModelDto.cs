/*
 * Immutable username and password pair: the primary-constructor arguments go into get-only
 * properties.
 */
namespace GalteNo.Shared.Dtos.Login
{
	public class LoginModelDto (string username, string password)
	{
		public string Username { get; } = username;
		public string Password { get; } = password;
	}
}
