using System;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Common
{
	/// <summary> 
	/// Identifies a PI (party of interest) or an HID (human interface device) of a call.
	/// </summary>

	public class CallParty
	{
		private String displayName;
		private String number;
		private String userId;

		/// <summary>
		/// Values are stored exactly as passed; null and empty strings are kept and print as empty
		/// between the tags in ToString.
		/// </summary>
		public CallParty(String number, String displayName, String userId)
		{
			this.number = number;
			this.displayName = displayName;
			this.userId = userId;
		}

		public String getNumber()
		{
			return number;
		}

		public String getDisplayName()
		{
			return displayName;
		}

		public String getUserId()
		{
			return userId;
		}

		public override String ToString()
		{
			// Values are concatenated without escaping, so the text is meant for logs and may not
			// be well-formed XML if a field holds angle brackets.
			return "<CallParty>\n<DisplayName>" + displayName + "</DisplayName>\n<Number>" + number + "</Number>\n<UserId>" + userId + "</UserId>\n</CallParty>\n";
		}
	}
}
