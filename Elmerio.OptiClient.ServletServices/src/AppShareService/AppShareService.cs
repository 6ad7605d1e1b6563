namespace Elmerio.OptiClient.ServletServices.AppShareService {
	using System.Collections.Generic;
	using global::ServletConnector.net.pridalor.clientapi.ServletConnector;
	using Siemens.OptiClient.SharedServices;
	using Siemens.Symphonia.Services.AppShareService;
	using Elmerio.OptiClient.ServletServices.CallControl;
	using Elmerio.OptiClient.ServletServices.ServletConnector;

	/// <summary>
	/// Application sharing over the servlet connector: a new session is a web conference of the
	/// signed-in user, and the screen sharing program is fetched from the server.
	/// </summary>
	public class AppShareService : IAppShareService {
		private readonly ServletConnectorService _servletConnectorService;
		private readonly List<AppShareSession> _sessions = new List<AppShareSession>();
		private SharedServicesParameters _param;
		private CallControlService _callControlService;

		internal AppShareService( ServletConnectorService servletConnectorService, bool bUseHttps, string sServer, int iPort ) {
			_servletConnectorService = servletConnectorService;
		}

		internal void Init( SharedServicesParameters param, CallControlService callControlService ) {
			_param = param;
			_callControlService = callControlService;
		}

		public bool Available {
			get { return _callControlService != null && _servletConnectorService != null && _servletConnectorService.IsConnected; }
		}

		/// <summary>
		/// The link of the new session; null when it could not be made.
		/// </summary>
		public string NewSession( string[] participants, string sSubject ) {
			if( !Available ) return null;
			AppShareSession session = new AppShareSession( _callControlService, _param.Connection.SymUserId );
			if( session.CreateWebConference() != ErrorState.NO_ERROR ) return null;
			lock( _sessions ) _sessions.Add( session );
			return session.MasterLink;
		}

		internal ByteArrayFile GetFastviewerExecutable( string conferenceId, OperatingSystem operatingSystem ) {
			return _servletConnectorService.CallControlConnector.GetFastviewerExecutable( conferenceId, operatingSystem );
		}
	}
}
