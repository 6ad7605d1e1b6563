using System;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle
{
	/// <summary>
	/// OSC channel contains several components which can emit statuses to the
	/// configured listener. The ComponentInfo contains several elements indicating
	/// the component's status.
	/// </summary>
	public class ComponentInfo
	{
		/// <summary>
		/// Values keep declaration order, so STATUS_UNKNOWN is 0 and is what a default
		/// ComponentStatus field holds.
		/// </summary>
		public enum ComponentStatus
		{
            STATUS_UNKNOWN, // Status is not set
			STATUS_WARN, // Status is warning
			STATUS_ERROR, // Status is error
			STATUS_OK, // Status is ok
			UNDEFINED = STATUS_UNKNOWN, // Component reported no known status
			QUESTIONED = STATUS_WARN, // Component is being questioned
			UNRESPONSIVE = STATUS_ERROR, // Component does not respond
			RESPONSIVE = STATUS_OK, // Component responds
			RUNNING = STATUS_OK // Component is running
		}

        private string idField;
        private string statusTextField;
        private string additionalInfoField;
        private ComponentStatus statusField;
        /// <summary>
        /// Arguments are stored as given, with no null or empty check; the getters return null when
        /// null was passed.
        /// </summary>
        public ComponentInfo(String id, String statusText, String additionalInfo, ComponentStatus status)
		{
            this.idField = id;
            // The stored fields follow the parameter names even though the assignment order
            // differs from the parameter order.
            this.additionalInfoField = additionalInfo;
            this.statusTextField = statusText;
            this.statusField = status;
		}

		/// <summary>
		/// Returns the status string. A human readable string for indicating the
		/// component status.
		/// </summary>
		/// <returns> status string
		///  </returns>
		public String getStatusText()
		{
			return this.statusTextField;
		}

		/// <summary>
		/// Returns the unique id of the component.
		/// </summary>
		/// <returns> id of the component
		///  </returns>
		public String getID()
		{
			return this.idField;
		}

		/// <summary>
		/// Returns the additional information. These are intermediate string in a given
		/// component
		/// </summary>
		/// <returns> additional info
		///  </returns>
		public String getAdditionalInfo()
		{
			return this.additionalInfoField;
		}

		/// <summary>
		/// Returns the enumerated component status.
		/// </summary>
		/// <returns> component status.
		///  </returns>
		public ComponentStatus getStatus()
		{
			return this.statusField;
		}

		/// <summary>
		/// The output is a diagnostic string shaped like an XML element. Field values are not
		/// escaped, so a quote in any text breaks that shape.
		/// </summary>
		public override String ToString()
		{
			return "<ComponentInfo Identifier=\"" + this.idField + "\" StatusText=\""
				 + this.statusTextField + "\" AdditionalInfo=\"" + this.additionalInfoField
                 + "\"ComponentStatuss=\"" + this.statusField.ToString()
                 + "\" /ComponentInfo>\n";
		}
	}
}
