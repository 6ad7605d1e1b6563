/*
 * Carries the license type and profile from LicenseInformationTask to its listener.
 */
using Siemens.NorsaRio.Sdk.Osc.Delegates.License;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
	public class LicenseInformationTaskData
	{
		public LicenseType License { get; set; }
		public LicenseProfile Profile { get; set; }
	}
}
