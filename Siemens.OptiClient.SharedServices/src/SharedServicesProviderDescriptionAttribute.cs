#region Using Directives

using System;
using Siemens.Runtime;
using Siemens.Diagnostics;
using System.Drawing;
using Siemens.OptiClient.Plugins;

#endregion

namespace Siemens.OptiClient.SharedServices
{
	/// <summary>
	/// This class gives the OptiClient plugin a name and description.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class)]
	public class SharedServicesProviderDescriptionAttribute : PluginDescriptionAttribute
	{
		#region Constructors

		/// <summary>
		/// Construct an instance of the class.
		/// </summary>
		public SharedServicesProviderDescriptionAttribute()
		{
			// Any failure while looking up texts or the image goes to Failure.DoException, so a
			// property that was not yet assigned stays at its default.
			try
			{
				Name = Lng.GetString(		"SharedServicesProvider", "Name", "PridaLor-Provider");
				Description = Lng.GetString("SharedServicesProvider", "Description", "Verbindet mit dem PridaLor-Server");
				// GetImage returns null when no embedded resource matches or loading fails, so
				// Image may be null.
				Image = (Image)Siemens.OptiClient.SharedServices.Resources.GetImage("PluginImage.PNG");
			}
			catch (Exception e)
			{
				Failure.DoException(e);
			}
		}

		#endregion
	} 
}
