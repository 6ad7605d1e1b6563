using System;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle
{
    /// <summary>
    /// Immutable once built, since every field is readonly.
    /// </summary>
    public class SWUpdateInfo
    {
        public enum UpdateMode
        {
            NONE,
            STARTUP,
            INTERVAL,
            PROCESS,
            REMIND,
            OFF = NONE,
            PERIODIC = INTERVAL // the Outlook add-in's name
        }

       private readonly UpdateMode modeField;
       private readonly String siteField;
       /// <summary>
       /// Interval in seconds; only meaningful when the mode is INTERVAL, and otherwise stored
       /// unchanged with no check.
       /// </summary>
       private readonly int intervalField;
       private readonly String versionField;

       public SWUpdateInfo(UpdateMode mode, String site, int interval, String version)
		{
			this.modeField = mode;
			this.siteField = site;
			this.intervalField = interval;
			this.versionField = version;
		}

		/// <summary>
		/// Returns the update mode. Possible values are
		/// </summary>
		/// <returns> NONE, STARTUP, INTERVAL
		/// </returns>
		public UpdateMode getUpdateMode()
		{
			return this.modeField;
		}

		public String getSite()
		{
			return this.siteField;
		}

		/// <summary>
		/// interval to check for software updates in seconds. Applicable for mode INTERVAL only.
		/// </summary>
		public int getInterval()
		{
			return this.intervalField;
		}

		public String getVersion()
		{
			return this.versionField;
		}

		public override String ToString()
		{
			// Verbatim strings double the quotes, so each "" produces one quote character in the
			// output.
			return
                    @"<SWUpdateInfo Mode=""" + this.modeField.ToString() + @""" Site="""
				 + this.siteField + @""" Interval=""" + this.intervalField + @""" Version="""
                 + this.versionField + @""" /SWUpdateInfo>" + "\n";
		}
    }
}
