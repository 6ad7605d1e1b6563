using Siemens.Diagnostics.Logging;

namespace Siemens.OptiClient.RemoteControlAdapter.Utils
{		
/// <summary>
/// Holds the category name shared by the loggers of this adapter.
/// </summary>
public class LogCategory
{
	/// <summary>
	/// Logging category for all message of the CTI-Adapter.
	/// </summary>
	public const string CATEGORY = "ACCAI";
}		
}
