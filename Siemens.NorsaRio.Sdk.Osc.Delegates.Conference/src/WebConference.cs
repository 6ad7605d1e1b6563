/*
 * Holds the web side of a conference and returns each value through a getter as stored. The values
 * are provider name, numeric provider type, URL, fully qualified host name, host URL, and
 * authentication id and password.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Conference
{
	/// <summary>
	/// Class to hold WebConference attributes
	/// </summary>
	public class WebConference
	{
		private string urlField;
		private string fqhnField;
		private int providerTypeField;
		private string authIdField;
		private string authPwdField;
		private string providerNameField;
		private string hostURLField;
		/// <summary>
		/// Arguments come in a different order from the fields: provider name, type, URL, FQHN,
		/// host URL, then id and password.
		/// </summary>
		public WebConference(string providerName, int providerType, string url, string fqhn,
			   string hostUrl, string authId, string authPwd)
		{
			this.urlField = url;
			this.fqhnField = fqhn;
			this.providerTypeField = providerType;
			this.authIdField = authId;
			this.authPwdField = authPwd;
			this.providerNameField = providerName;
			this.hostURLField = hostUrl;
		}
		/// <summary>
		/// Leaves URL, FQHN and host URL as empty strings, keeping only the provider and
		/// authentication data.
		/// </summary>
		public WebConference(string providerName, int providerType, string authId,
			   string authPwd)
		{
			this.urlField = "";
			this.fqhnField = "";
			this.providerTypeField = providerType;
			this.authIdField = authId;
			this.authPwdField = authPwd;
			this.providerNameField = providerName;
			this.hostURLField = "";
		}
		public string getURL()
		{
			return this.urlField;
		}
		public string getFQHN()
		{
			return this.fqhnField;
		}
		/// <summary>
		/// Returns the numeric provider type given to the constructor.
		/// </summary>
		public int getType()
		{
			return this.providerTypeField;
		}
		public string getAuthId()
		{
			return this.authIdField;
		}
		public string getAuthPwd()
		{
			return this.authPwdField;
		}
		/// <summary>
		/// Returns the provider name; there is no separate display name field.
		/// </summary>
		public string getDisplayName()
		{
			return this.providerNameField;
		}
		public string getHostURL()
		{
			return this.hostURLField;
		}
		
		public override string ToString()
		{
			return "<WebConference URL=\"" + this.urlField + "\" FQHN=\"" + this.fqhnField + "\" Provider Type=\"" + this.providerTypeField +
				   "\" Authentication Id=\"" + this.authIdField + "\" Authentication Pwd=\"" + this.authPwdField + "\" Display Name=\"" + this.providerNameField +
				   "\" Host URL=\"" + this.hostURLField + "\" /WebConference>\n";
		}

	}
}
