/*
 * Settings used to log on to a server. They cover the host and port, the credentials, the
 * transport and proxy choices, single sign-on or Windows authentication, and whether credentials
 * may be saved or requested through a dialog. Every property is a plain read-write value with a
 * default. Equals treats two instances as equal when the connection-relevant subset of these
 * values matches.
 */
namespace Siemens.Symphonia.Services
{
	public class LogonParameters
	{
        public LogonParameters()
		{
		}

        private string _server = "";
        public string Server
        {
            get { return _server; }
            set { _server = value; }
        }

        /// <summary>
        /// The default port is 4709, used unless a caller sets another.
        /// </summary>
        private int _port = 4709;
        public int Port
        {
            get { return _port; }
            set { _port = value; }
        }

        private string _userId = "";
        public string UserId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        private string _password = "";
        public string Password
        {
            get { return _password; }
            set { _password = value; }
        }

        /// <summary>
        /// HTTPS and the standard proxy are both on by default, and both sign-on modes are off.
        /// </summary>
        private bool _useHttps = true;
        public bool UseHttps
        {
            get { return _useHttps; }
            set { _useHttps = value; }
        }

        private bool _useStandardProxy = true;
        public bool UseStandardProxy
        {
            get { return _useStandardProxy; }
            set { _useStandardProxy = value; }
        }

        private string _SymUserId = "";
        public string SymUserId
        {
            get { return _SymUserId;}
            set { _SymUserId = value;}
        }

        private bool _singleSignOn = false;
        public bool SingleSignOn
        {
            get { return _singleSignOn; }
            set { _singleSignOn = value; }
        }
        private bool _useWinAuth = false;
        public bool UseWinAuth
        {
            get { return _useWinAuth; }
            set { _useWinAuth = value; }
        }

        private bool _allowSaveCredentials = true;
        public bool AllowedToSaveCredentials
        {
            get { return _allowSaveCredentials; }
            set { _allowSaveCredentials = value; }
        }

        private bool _allowShowCredentialsDialog = true;
        public bool AllowedToShowCredentialsDialog
        {
            get { return _allowShowCredentialsDialog; }
            set { _allowShowCredentialsDialog = value; }
        }

		/// <summary>
		/// The comparison covers UserId, Password, Server, Port, SingleSignOn, UseHttps,
		/// UseStandardProxy and UseWinAuth. SymUserId and the two permission flags are not
		/// compared, so instances that differ only in those count as equal. String comparison with
		/// != is by value. A null argument or an object of another type gives false.
		/// </summary>
		public override bool Equals(object obj)
		{
			LogonParameters oLogonParameters = obj as LogonParameters;
			if (oLogonParameters != null)
			{
				if (UserId != oLogonParameters.UserId){
					return false;
				}
				if (Password != oLogonParameters.Password){
					return false;
				}
				if (Server != oLogonParameters.Server){
					return false;
				}
				if (Port != oLogonParameters.Port){
					return false;
				}
				if (SingleSignOn != oLogonParameters.SingleSignOn){
					return false;
				}
				if (UseHttps != oLogonParameters.UseHttps){
					return false;
				}
				if (UseStandardProxy != oLogonParameters.UseStandardProxy){
					return false;
				}
				if (UseWinAuth != oLogonParameters.UseWinAuth){
					return false;
				}
				return true;
			}
			return false;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode ();
		}
	}
}
