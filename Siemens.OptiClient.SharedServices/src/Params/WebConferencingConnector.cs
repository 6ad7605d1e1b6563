/*
 * Data holder for one connector: its name, numeric id, validity flag and configuration properties,
 * all as public fields with no checks.
 */
using Siemens.Symphonia.Services.VirtualConferenceControllerWebService;

namespace Siemens.OptiClient.SharedServices.Params
{
	public class WebConferencingConnector
	{
		public string Name;

		public int ConnectorId;

		public bool Valid;

		public ConfigurationPropertyDTO[] Properties;
	}
}
