namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Conference
{
	/// <summary>
	/// Class to hold WebConferenceProvider attributes 
	/// </summary>
	public class WebConferenceProvider
	{
		
		// The displayable name for this web conferencing provider represented
		// as a String obtained via the method  &lt;see cref="getDisplayName"/&gt; method.
		private string displayNameField;
		
		// The version for this web conferencing provider represented as a
		// String obtained via the method  &lt;see cref="getVersion"/&gt; method.
		private string versionField;
		
		// The unique identifier for this web conferencing provider represented
		// as a String obtained via the method  &lt;see cref="getProviderId"/&gt; method.
		private string providerIdField;
		
		// true only if this web conferencing provider is enabled.  This is
		// indicated by the method &lt;see cref="isEnabled"/&gt; method.
		private bool enabledField;
		
		// The fully qualified host name for the web conferencing provider.
		// This value is represented as a String obtained by invoking the method
		// &lt;see cref="getFQHN"/&gt; method.
		private string fullyQualifiedHostNameField;
		
		// The authentication ID for the web conferencing provider. This value
		// is obtained by invoking the method  &lt;see cref="getAuthId"/&gt; method.
		private string authIdField;
		
		// The authentication password for the web conferencing provider.
		// This value is obtained by invoking the method &lt;see cref="getAuthPwd"/&gt; method.
		private string authPwdField;

		// Provider type of the web conferencing provider.
		// This value can be obtained by invoking the method &lt;see cref="getProviderType"/&gt; method.
		private int providerTypeField;

		/// <summary>
		/// Creates a new WebConferenceProvider object.
		///
		/// </summary>
		/// <param name="displayName">The display name for the web conferencing provider,
		/// obtainable via the &lt;see cref="getDisplayName"/&gt; method.
		/// </param>
		/// <param name="version">The version of the web conferencing provider,
		/// obtainable via the &lt;see cref="getVersion"/&gt; method.
		/// </param>
		///
		/// <param name="providerId">The unique provider identifier for the web
		/// conferencing provider, obtainable via the  &lt;see cref="getProviderId"/&gt; method.
		/// </param>
		///
		/// <param name="enabled">True only if the web conferencing provider is enabled.
		/// This is obtainable via the &lt;see cref="isEnabled"/&gt; method.
		/// </param>
		///
		/// <param name="fullyQualifiedHostName">The fully-qualified host name of the web conferencing
		/// provider, this is obtainable via the &lt;see cref="getFQHN"/&gt; method.
		/// </param>
		///
		/// <param name="authId">The authentication ID of the web conferencing provider,
		/// this value is obtained via the &lt;see cref="getAuthId"/&gt; method.
		/// </param>
		///
		/// <param name="authPwd">The authentication password of the web conferencing
		/// provider, this value is obtainable via the getAuthPwd. .
		/// </param>
		///
		/// <param name="providerType">The type of the web conferencing
		/// provider, this value is obtainable via the getProviderType. .
		/// </param>
		public WebConferenceProvider(string displayName, string version, string providerId,
			   bool enabled, string fullyQualifiedHostName, string authId, string authPwd, int providerType)
		{
			// All values are stored as given, with no validation. The enabled flag and
			// providerType come from the server and are not checked here.
			this.displayNameField = displayName;
			this.versionField = version;
			this.providerIdField = providerId;
			this.enabledField = enabled;
			this.fullyQualifiedHostNameField = fullyQualifiedHostName;
			this.authIdField = authId;
			this.authPwdField = authPwd;
			this.providerTypeField = providerType;
		}
		
		/// <summary>
		/// Retrieves the display name of the web conferencing provider.
		///
		/// </summary>
		/// <returns>
		/// The display name for this web conferencing provider.
		/// </returns>
		public string getDisplayName()
		{
			return this.displayNameField;
		}
		
		/// <summary>
		/// Retrieves the version number of this web conferencing provider.
		///
		/// </summary>
		/// <returns>
		/// The version number corresponding to this web conferencing
		/// provider.
		/// </returns>
		public string getVersion()
		{
			return this.versionField;
		}
		
		/// <summary>
		/// Retrieves the provider identifier for this web conferencing provider.
		///
		/// </summary>
		/// <returns>
		/// The provider identifier corresponding to this web
		/// conferencing provider.
		/// </returns>
		public string getProviderId()
		{
			return this.providerIdField;
		}
		
		/// <summary>
		/// Reports true only if this web conferencing provider is enabled.
		///
		/// </summary>
		/// <returns>
		/// True only if this web conferencing provider is enabled.
		/// </returns>
		public bool isEnabled()
		{
			return this.enabledField;
		}
		
		/// <summary>
		/// Retrieves the fully-qualified host name corresponding to this
		/// web conferencing provider.
		///
		/// </summary>
		/// <returns>
		/// The fully-qualified host name corresponding to this web
		/// conferencing provider.
		/// </returns>
		public string getFQHN()
		{
			return this.fullyQualifiedHostNameField;
		}
		
		/// <summary>
		/// Retrieves the authentication identifier corresponding to this
		/// web conferencing provider.
		///
		/// </summary>
		/// <returns>
		/// The authentication identifier corresponding to this.
		/// </returns>
		public string getAuthId()
		{
			return this.authIdField;
		}
		
		/// <summary>
		/// Retrieves the authentication password corresponding to this
		/// web conferencing provider.
		///
		/// </summary>
		/// <returns>
		/// The authentication password corresponding to this.
		/// </returns>
		public string getAuthPwd()
		{
			// This returns the stored password string exactly as held, without masking.
			return this.authPwdField;
		}

		/// <summary>
		/// Retrieves the web conferencing provider type corresponding to
		/// this web conferencing provider. 
		/// </summary>
		/// <returns>
		/// The provider type corresponding to this.
		/// </returns>
		public int getProviderType()
		{
			return this.providerTypeField;
		}

		/// <summary>
		/// Writes to the user interface as to the contents of this particular
		/// instance
		///
		/// @param
		///          None.
		/// @return
		///          String, indicating the element to be displayed to the user
		/// @since
		///          3.1
		/// </summary>
		public override string ToString()
		{
			// The authentication password appears in this text exactly as stored.
			return "<WebConferenceProvider Display Name=\"" + this.displayNameField + "\" Version=\"" + this.versionField +
				   "\" Provider Id=\"" + this.providerIdField + "\" Enabled=\"" + this.enabledField + "\" FQHN=\"" + this.fullyQualifiedHostNameField +
				   "\" Authentication Id=\"" + this.authIdField + "\" Password=\"" + this.authPwdField + "\" ProviderType=\"" + this.providerTypeField +
				   "\" /WebConferenceProvider>\n";
		}
	}
}
