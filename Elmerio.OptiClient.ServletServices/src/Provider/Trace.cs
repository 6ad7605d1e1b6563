/*
 * Writes entry, leave and free-text lines to the diagnostics trace under a category fixed per
 * instance, and does nothing while that trace is inactive. The TWE and TWL overloads build
 * messages such as "Name (E) - parameters" and "Name (L) - Return = value" and all funnel into TW,
 * the single method that writes. The format-string overloads run string.Format before TW checks
 * Active, so callers test Active first to avoid the formatting cost.
 */
using System;
using Siemens.Diagnostics;

namespace Elmerio.OptiClient.ServletServices.Provider
{
	internal class Trace
	{
		private string _category = string.Empty;

		internal Trace(string category)
		{
			_category = category;
		}

		/// <summary>
		/// string.Format runs even when tracing is off and throws on a malformed format or missing
		/// argument, before any Active check.
		/// </summary>
		internal void TWE(string sName, string sValue, params object[] args)
		{
			TWE(sName, string.Format(sValue, args));
		}
		
		internal void TWE(string sName)
		{
			TWE(sName, string.Empty);
		}

		/// <summary>
		/// Example: TWE("GetAllProfiles") becomes "GetAllProfiles (E)", and TWE("Set", "id=3")
		/// becomes "Set (E) - id=3".
		/// </summary>
		internal void TWE(string sName, string sParameters)
		{
			if (string.IsNullOrEmpty(sParameters))
			{
				TW(sName + " (E)");
			}
			else
			{
				TW(sName + " (E) - " + sParameters);
			}
		}

		/// <summary>
		/// Chosen when the argument's static type is not string; the text then comes from its
		/// ToString.
		/// </summary>
		internal void TWE(string sName, object oInput)
		{
			if (oInput == null)
			{
				TW(sName + " (E)");
			}
			else
			{
				TW(sName + " (E) - " + oInput.ToString());
			}
		}

		internal void TWL(string sName)
		{
			TWL(sName, string.Empty);
		}

		internal void TWL(string sName, string sValue, params object[] args)
		{
			TWL(sName, string.Format(sValue, args));
		}

		/// <summary>
		/// Example: TWL("GetActiveRuleSet", ruleSetRef) writes "GetActiveRuleSet (L) - Return = "
		/// followed by ruleSetRef.ToString(); a null return writes only "GetActiveRuleSet (L)".
		/// </summary>
		internal void TWL(string sName, object oReturn)
		{
			if (oReturn == null)
			{
				TW(sName + " (L)");
			}
			else
			{
				TW(sName + " (L) - Return = " + oReturn.ToString());
			}
		}

		internal void TWL(string sName, string sParameters)
		{
			if (string.IsNullOrEmpty(sParameters))
			{
				TW(sName + " (L)");
			}
			else
			{
				TW(sName + " (L) - Return = " + sParameters);
			}
		}

		internal void TW(string sText, params object[] args)
		{
			TW(string.Format(sText, args));
		}

		/// <summary>
		/// The only method that writes; every TWE, TWL and TW overload ends here, so this is where
		/// the Active check is enforced.
		/// </summary>
		internal void TW(string sText)
		{
			if (!Siemens.Diagnostics.Trace.Active)
			{
				return;
			}
			Siemens.Diagnostics.Trace.WriteLine(sText, _category);
		}

		internal bool Active
		{
			get
			{
				return Siemens.Diagnostics.Trace.Active;

			}
		}

		/// <summary>
		/// Exceptions are reported to the failure handler only while tracing is active; otherwise
		/// they are dropped silently.
		/// </summary>
		internal void DoException(System.Exception ex)
		{
			if (Siemens.Diagnostics.Trace.Active)
				Siemens.Diagnostics.Failure.DoException(ex);
		}
	}
}
