/*
 * Holds the client, server and server host version text from one native session details record,
 * each produced by that field's ToString. The parameterless constructor leaves all three empty.
 */
using Norrano.ULightingEffects.Devices.CorsairV4.Native;

namespace Norrano.ULightingEffects.Devices.CorsairV4
{
	public class CorsairV4SessionDetails
	{

		internal CorsairV4SessionDetails()
		{
			this.ClientVersion = string.Empty;

			this.ServerVersion = string.Empty;

			this.ServerHostVersion = string.Empty;

			return;
		}

		internal CorsairV4SessionDetails(NmCorsairSessionDetails nativeDetails)
		{
			this.ClientVersion = nativeDetails.clientVersion.ToString();

			this.ServerVersion = nativeDetails.serverVersion.ToString();

			this.ServerHostVersion = nativeDetails.serverHostVersion.ToString();

			return;
		}



		public string ClientVersion { get; }

		public string ServerVersion { get; }

		public string ServerHostVersion { get; }


	}
}
