/*
 * Connection and context settings for a session: server, hub and device manager endpoints plus
 * company, branch and warehouse.
 */
namespace GalteNo.Shared.Dtos.Login
{
	public class LoginSettingsDto
	{
		/// <summary>
		/// The only settable property, and it defaults to true; every other property is init-only
		/// and fixed once the object is built.
		/// </summary>
		public bool UseItemList { get; set; } = true;

		// Server
		public string IpAddress { get; init; }
		public int Port { get; init; }
		public bool IsHotel { get; init; }

		public string StationName { get; init; }
		public string ApplicationName { get; init; }
		public string DatabaseAlias { get; init; }
		
		public string Company { get; init; }
		public string Branch { get; init; }
		public string Warehouse { get; init; }

		// HUB
		public string HubIpAddress { get; init; }
		public int HubPort { get; init; }

		// Device Manager
		public string DeviceManagerIpAddress { get; init; }
		public int DeviceManagerPort { get; init; }
	}
}
