/*
 * Login reply read with System.Text.Json under lowercase names; the dates are non-nullable, so a
 * missing field leaves default(DateTime).
 */
using System;
using System.Text.Json.Serialization;

namespace GalteNo.Shared.Dtos.Login;

public class LoginResultResponseDto
{
	[JsonPropertyName("created")]
	public DateTime Created { get; set; }

	[JsonPropertyName("expired")]
	public DateTime Expired { get; set; }

	[JsonPropertyName("username")]
	public string Username { get; set; }
	
	[JsonPropertyName("cookie")]
	public string Cookie { get; set; }
}
