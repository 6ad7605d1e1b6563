using System;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle
{
    /// <summary>
	/// OSC channel contains several indicators which can emit statuses to the configured
	/// listener. The IndicatorInfo contains several elements indicating the indicator status.
	/// </summary>
    public class IndicatorInfo
    {
        private String idField;
        private String statusTextField;
        private String tooltipTextField;

        /// <summary>
        /// The additionalInfo argument becomes the tooltip text, not a separate additional-info
        /// value.
        /// </summary>
        public IndicatorInfo(String id, String statusText,
			String additionalInfo)
        {
            this.idField = id;
            // Maps additionalInfo to the tooltip; keep the two in step if the parameter is
            // renamed.
            this.tooltipTextField = additionalInfo;
            this.statusTextField = statusText;
		}

		/// <summary>
		/// Returns the status string. A human readable string for indicating the
		/// indicator status.
		/// </summary>
		/// <returns> status string
		///  </returns>
		public String getStatusText()
		{
			return this.statusTextField;
		}

		/// <summary>
		/// Returns the unique id of the indicator. This id is fixed and should be used as index
		/// for retrieving images.
		/// </summary>
		/// <returns> id of the indicator
		///  </returns>
		public String getID()
		{
			return this.idField;
		}

		/// <summary>
		/// Returns the tooltip string. A human readable string to show what the indicator represents.
		/// <returns> tooltip string for this indicator
		///  </returns>
		/// </summary>
		public String getTooltipText()
		{
			return this.tooltipTextField;
		}

		/// <summary>
		/// Values are concatenated unescaped, the same as in ComponentInfo.ToString.
		/// </summary>
		public override String ToString()
		{
			return "<IndicatorInfo Identifier=\"" + this.idField + "\" StatusText=\""
				 + this.statusTextField + "\" TooltipText=\"" + this.tooltipTextField
				 + "\" /IndicatorInfo>\n";
		}
    }
}
