using System;
using Siemens.Runtime;
using Siemens.Diagnostics;
using Siemens.OptiClient.Plugins;

namespace Elmerio.OptiClient.ServletServices
{
	/// <summary>
	/// This class gives the OptiClient plugin a name and description.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class ServletServicesProviderDescriptionAttribute : PluginDescriptionAttribute
	{
		/// <summary>
		/// Construct an instance of the class.
		/// </summary>
		public ServletServicesProviderDescriptionAttribute()
		{
			try
			{
				Name = Lng.GetString("ServletServicesProvider", "Name", "PridaLor-Servlet-Provider");
				Description = Lng.GetString("ServletServicesProvider", "Description", "Verbindet über REST und WebSocket mit dem PridaLor-Server");
			}
			catch (Exception e)
			{
				Failure.DoException(e);
			}
		}
	}
}
