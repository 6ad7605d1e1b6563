using System;
using System.Collections.Generic;
using Siemens.Runtime;
using Siemens.Diagnostics;
using Siemens.Symphonia.Services;
using Siemens.Symphonia.Services.UserPreferencesWebService;

namespace Siemens.Symphonia.Services.UserPreferencesService
{
	/// <summary>
	/// Methoden zum Laden und Verändern von Benutzervorgaben.
	/// </summary>
	public class UserPreferencesManagement : Service
	{
		#region Private fields
		
		/// <summary>
		/// Liste der gefundenen Service Knoten.
		/// </summary>
		private List<ServiceParameter> m_listServices = new List<ServiceParameter>();

		/// <summary>
		/// Proxy des UserPreferences Web Service.
		/// </summary>
		private UserPreferences_Service m_UserPreferencesService;

		/// <summary>
		/// Service Name.
		/// </summary>
		private string m_sServiceName;

		#endregion

		#region Construction and Destruction
		/// <summary>
		/// Standard Konstruktor
		/// </summary>
		public UserPreferencesManagement()
		{
			// Proxy initialisieren
			m_UserPreferencesService = new UserPreferences_Service();
			// Timeout setzen
			m_UserPreferencesService.Timeout = Registry.ReadInt32(Registry.RegistryRoots.LocalMachine, @"SOFTWARE\Elmerio\PridaLor", "SoapRequestTimeout", 15000, false);

			// The shared user agent of the base class is sent with every request of this proxy.
			m_UserPreferencesService.UserAgent = Service.UserAgent;
			// Events zuordnen
			m_UserPreferencesService.deleteCompleted += new deleteCompletedEventHandler(m_UserPreferencesService_deleteCompleted);
			// Each completion event of the proxy is forwarded through an event of this class, so
			// subscribers only need to know this wrapper.
			m_UserPreferencesService.deleteScopeCompleted += new deleteScopeCompletedEventHandler(m_UserPreferencesService_deleteScopeCompleted);
			m_UserPreferencesService.modifyOrCreateCompleted += new modifyOrCreateCompletedEventHandler(m_UserPreferencesService_modifyOrCreateCompleted);
			m_UserPreferencesService.retrieveCompleted += new retrieveCompletedEventHandler(m_UserPreferencesService_retrieveCompleted);

			// Service Namen aus URL bestimmen
			m_sServiceName = Service.GetServiceNameFromUrl(m_UserPreferencesService.Url);
		}

		#endregion

		#region Public methodes

		/// <summary>
		/// Initialisiert den Service und bestimmt den zu verwendenden Server.
		/// </summary>
		/// <param name="sServer">Boot-Server</param>
		/// <param name="iPort">Port des Boot-Servers</param>
		/// <param name="sUser">Benutzername</param>
		/// <param name="sPassword">Benutzerpasswort</param>
		/// <param name="bUseHttps">Kommunikationsprotokoll Hypertext Transfer Protocol Secure (https) benutzen?</param>
		/// <param name="bUseStandardProxy">Standardmäßigen WebProxy benutzen?</param>
		/// <param name="bUseSingleSignOn">Single Sign-On benutzen?</param>
		public ServiceResultArgs Start(string sServer, int iPort, string sUser, string sPassword, bool bUseHttps, bool bUseStandardProxy, bool bUseSingleSignOn)
		{
			// Service Web Service Info bestimmen
			ServiceResultArgs srss = base.Init1(sServer, iPort, sUser, sPassword, bUseHttps, bUseStandardProxy, bUseSingleSignOn, m_sServiceName, String.Empty);

			// No server could be found for this service, so the result text is changed to report
			// it.
			if (ServiceInfo == null)
			{
				srss.ChangeTo("no service found", "reconnect is started");
			}
			// The result of Init1 is returned even when no server was found, so callers must check
			// it before calling any service method.
			return srss;
		}

		/// <summary>
		/// Event der abgeschlossenen Funktion retrieve()
		/// </summary>
		/// <param name="sender">die sendente Instanz</param>
		/// <param name="e">Ergebnis der Operation</param>
		void m_UserPreferencesService_retrieveCompleted(object sender, Siemens.Symphonia.Services.UserPreferencesWebService.retrieveCompletedEventArgs e)
		{
			// The proxy is replaced as sender by this instance; the event arguments are passed on
			// unchanged.
			if (this.RetrieveCompleted != null)
				this.RetrieveCompleted(this, e);
		}

		/// <summary>
		/// Event der abgeschlossenen Funktion modifyOrCreate
		/// </summary>
		/// <param name="sender">die sendente Instanz</param>
		/// <param name="e">Ergebnis der Operation</param>
		void m_UserPreferencesService_modifyOrCreateCompleted(object sender, Siemens.Symphonia.Services.UserPreferencesWebService.modifyOrCreateCompletedEventArgs e)
		{
			if (this.ModifyOrCreateCompleted != null)
				this.ModifyOrCreateCompleted(this, e);
		}

		/// <summary>
		/// Event der abgeschlossenen Funktion deleteScope
		/// </summary>
		/// <param name="sender">die sendente Instanz</param>
		/// <param name="e">Ergebnis der Operation</param>
		void m_UserPreferencesService_deleteScopeCompleted(object sender, Siemens.Symphonia.Services.UserPreferencesWebService.deleteScopeCompletedEventArgs e)
		{
			if (this.DeleteScopeCompleted != null)
				this.DeleteScopeCompleted(this, e);
		}

		/// <summary>
		/// Event der abgeschlossenen Funktion delete
		/// </summary>
		/// <param name="sender">die sendente Instanz</param>
		/// <param name="e">Ergebnis der Operation</param>
		void m_UserPreferencesService_deleteCompleted(object sender, Siemens.Symphonia.Services.UserPreferencesWebService.deleteCompletedEventArgs e)
		{
			if (this.DeleteCompleted != null)
				this.DeleteCompleted(this, e);
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Bestimmt einen neuen User Preferent Service aus der gegebenen Liste.
		/// </summary>
		private ServiceParameter GetServiceInfo()
		{
			ServiceParameter ws = null;
			// Connected stays false and null is returned when the list is still empty after the
			// refill, so callers can tell that no server is left.
			Connected = false;
			// The current server is taken out of the list first so that a failover never picks the
			// server that just failed.
			if (ServiceInfo != null && m_listServices.Contains(ServiceInfo))
				m_listServices.Remove(ServiceInfo);
			// The list is only fetched again once every known server has been removed, so a
			// failover walks through the remaining entries before asking for a new list.
			if (m_listServices.Count < 1)
				m_listServices.AddRange(GetServiceInfosEx(m_sServiceName, String.Empty).Services);
			if (m_listServices.Count > 1)
			{
				// Picks one of several servers at random so that clients spread across them; with
				// 3 entries, Next() % 3 yields an index from 0 to 2.
				int index = (new Random((int)DateTime.Now.Ticks)).Next() % m_listServices.Count;
				ws = m_listServices[index];
				Connected = true;
				if (Trace.Active)
					Trace.WriteLine("service found and select on this server: " + ws.URI, "SYTEL");
			}
			else if (m_listServices.Count == 1)
			{
				// With a single entry there is no choice, so that entry is used even if it is the
				// one that was fetched again after a failure.
				ws = m_listServices[0];
				Connected = true;
				if (Trace.Active)
					Trace.WriteLine("only one service found at this server: " + ws.URI, "SYTEL");
			}
			return ws;
		}

		/// <summary>
		/// Erzeugt den SOAP Header mit der Authentifizierungsaussage.
		/// </summary>
		/// <returns>SOAP Header zur Authentifizierung</returns>
		private SoapHeaderAuthentication CreateSoapHeaderAuthentication()
		{
			SoapHeaderAuthentication shas = new SoapHeaderAuthentication();
			// The key names the kind of header value; the value is the authentication statement
			// held by the base class.
			shas.Key = "AUTHN_STATEMENT";
			shas.Value = AuthenticationStatement;
			return shas;
		}

		#endregion

		#region Service Methods

		#region delete

		/// <summary>
		/// This operation deletes the scope’s contents for a particular user.
		/// </summary>
		/// <param name="sScope">Name of the scope to be modified</param>
		/// <param name="dtoUser">Identifies the creator of the profail parameter group.</param> 
		/// <returns>Result of the operation</returns>
		public ServiceResultArgs Delete(string sScope, UserIdentityDTO dtoUser)
		{
			// dtoUser is used here before the try block, so a null user throws to the caller
			// without any server change.
			TWE("Delete", "Scope = '" + sScope + "' - UserId = '" + dtoUser.fullyQualifiedUserId + "'");

			// The result starts as unsuccessful, so any failure inside the try block returns false
			// unless CheckServiceInfo changes it.
			ServiceResultArgs srs = new ServiceResultArgs(false);
			try
			{
				// Url and Proxy are set again on every call because the shared proxy object must
				// follow the server chosen by the last failover.
				m_UserPreferencesService.Url = base.ServiceInfo.URI;
				m_UserPreferencesService.Proxy = base.ServiceInfo.Proxy;
				// The authentication header is only set when a statement exists; otherwise the
				// value from an earlier call stays on the proxy.
				if (!String.IsNullOrEmpty(AuthenticationStatement))
					m_UserPreferencesService.SoapHeaderAuthenticationValue = CreateSoapHeaderAuthentication();

				DeleteRequest dr = new DeleteRequest();
				dr.scope = sScope;
				dr.userId = dtoUser;

				m_UserPreferencesService.delete(dr);
				srs.ChangeTo(true);
			}
			catch (Exception ex)
			{
				// The current server is cleared before CheckServiceInfo receives the exception and
				// the result, so the next call depends on what CheckServiceInfo sets.
				ServiceInfo = null;
				base.CheckServiceInfo(ex, srs);
			}

			TWL("Delete", srs);
			return srs;
		}

		/// <summary>
		/// This operation deletes the scope’s contents for a particular user.
		/// </summary>
		/// <param name="sScope">Name of the scope to be modified.</param>
		/// <param name="dtoUser">Identifies the user.</param>
		public void DeleteAsync(string sScope, UserIdentityDTO dtoUser)
		{
			TWE("DeleteAsync", "Scope = '" + sScope + "' - UserId = '" + dtoUser.fullyQualifiedUserId + "'");

			try
			{
				m_UserPreferencesService.Url = base.ServiceInfo.URI;
				m_UserPreferencesService.Proxy = base.ServiceInfo.Proxy;
				if (!String.IsNullOrEmpty(AuthenticationStatement))
					m_UserPreferencesService.SoapHeaderAuthenticationValue = CreateSoapHeaderAuthentication();

				DeleteRequest dr = new DeleteRequest();
				dr.scope = sScope;
				dr.userId = dtoUser;

				// Starts the call in the background; the result arrives through deleteCompleted,
				// which is forwarded as DeleteCompleted.
				m_UserPreferencesService.deleteAsync(dr);
			}
			catch (System.Net.WebException ex)
			{
				if (Trace.Active)
					Trace.WriteLine("Error in DeleteAsync", "SYPRF");
				// Only the server is switched here; the request itself is not sent again, so the
				// new server is used from the next call on.
				base.ServiceInfo = this.GetServiceInfo();
				// The exception is passed on only when no other server is left; if a new server
				// was found, the call returns without an error.
				if (base.ServiceInfo == null)
				{
					if (Trace.Active)
						Trace.WriteLine(ex.Message, "SYPRF");
					throw ex;
				}
			}
			catch (Exception ex)
			{
				// Every exception other than WebException is traced and then passed on to the
				// caller; the server is not switched for these.
				TW(ex.Message + "\n" + ex.StackTrace);
				if (ex is System.Web.Services.Protocols.SoapException)
				{
					System.Web.Services.Protocols.SoapException soapEx = (ex as System.Web.Services.Protocols.SoapException);
					if (soapEx.Detail != null)
						TW("SoapException Details: " + soapEx.Detail.InnerXml);
				}
				throw ex;
			}

			TWL("DeleteAsync", null);
		}

		#endregion

		#region DeleteScope
		/// <summary>
		/// This operation deletes the scope.
		/// </summary>
		/// <param name="sScope">Name of the scope to be deleted</param>
		public void DeleteScope(string sScope)
		{
			TWE("DeleteScope", "Scope = '" + sScope + "'");
			try
			{
				m_UserPreferencesService.Url = base.ServiceInfo.URI;
				m_UserPreferencesService.Proxy = base.ServiceInfo.Proxy;
				if (!String.IsNullOrEmpty(AuthenticationStatement))
					m_UserPreferencesService.SoapHeaderAuthenticationValue = CreateSoapHeaderAuthentication();

				DeleteScopeRequest dsr = new DeleteScopeRequest();
				dsr.scope = sScope;

				m_UserPreferencesService.deleteScope(dsr);
			}
			catch (System.Net.WebException ex)
			{
				if (Trace.Active)
					Trace.WriteLine("Error in DeleteScope", "SYPRF");
				// The scope was not deleted, so the exception is passed on even when another server
				// was found; that server is used from the next call on.
				base.ServiceInfo = this.GetServiceInfo();
				if (Trace.Active)
					Trace.WriteLine(ex.Message, "SYPRF");
				throw ex;
			}
			catch (Exception ex)
			{
				TW(ex.Message + "\n" + ex.StackTrace);
				if (ex is System.Web.Services.Protocols.SoapException)
				{
					System.Web.Services.Protocols.SoapException soapEx = (ex as System.Web.Services.Protocols.SoapException);
					if (soapEx.Detail != null)
						TW("SoapException Details: " + soapEx.Detail.InnerXml);
				}
				throw ex;
			}

			TWL("DeleteScope", null);
		}

		/// <summary>
		/// This operation deletes the scope.
		/// </summary>
		/// <param name="sScope">Name of the scope to be deleted</param>
		public void DeleteScopeAsync(string sScope)
		{
			TWE("DeleteScopeAsync", "Scope = '" + sScope + "'");

			try
			{
				m_UserPreferencesService.Url = base.ServiceInfo.URI;
				m_UserPreferencesService.Proxy = base.ServiceInfo.Proxy;
				if (!String.IsNullOrEmpty(AuthenticationStatement))
					m_UserPreferencesService.SoapHeaderAuthenticationValue = CreateSoapHeaderAuthentication();

				DeleteScopeRequest dsr = new DeleteScopeRequest();
				dsr.scope = sScope;

				m_UserPreferencesService.deleteScopeAsync(dsr);
			}
			catch (System.Net.WebException ex)
			{
				if (Trace.Active)
					Trace.WriteLine("Error in DeleteScopeAsync", "SYPRF");
				base.ServiceInfo = this.GetServiceInfo();
				if (base.ServiceInfo == null)
				{
					if (Trace.Active)
						Trace.WriteLine(ex.Message, "SYPRF");
					throw ex;
				}
			}
			catch (Exception ex)
			{
				TW(ex.Message + "\n" + ex.StackTrace);
				if (ex is System.Web.Services.Protocols.SoapException)
				{
					System.Web.Services.Protocols.SoapException soapEx = (ex as System.Web.Services.Protocols.SoapException);
					if (soapEx.Detail != null)
						TW("SoapException Details: " + soapEx.Detail.InnerXml);
				}
				throw ex;
			}

			TWL("DeleteScopeAsync", null);
		}
		#endregion

		#region ModifyOrCreate
		/// <summary>
		/// This operation sends an update to the attributes in this scope.
		/// </summary>
		/// <param name="dtoPreferences">The user preferences scope with its attributes.</param>
		public ServiceResultArgs ModifyOrCreate(UserPreferencesDTO dtoPreferences)
		{
			// dtoPreferences and its userId are used before the try block, so either being null
			// throws to the caller without a server change.
			TWE("ModifyOrCreate", "Scope = '" + dtoPreferences.scope + "' - UserId = '" + dtoPreferences.userId.fullyQualifiedUserId + "'");
			ServiceResultArgs srs = new ServiceResultArgs(false);
			try
			{
				m_UserPreferencesService.Url = base.ServiceInfo.URI;
				m_UserPreferencesService.Proxy = base.ServiceInfo.Proxy;
				if (!String.IsNullOrEmpty(AuthenticationStatement))
					m_UserPreferencesService.SoapHeaderAuthenticationValue = CreateSoapHeaderAuthentication();

				ModifyOrCreateRequest mocr = new ModifyOrCreateRequest();
				mocr.preferences = dtoPreferences;
				m_UserPreferencesService.modifyOrCreate(mocr);

				srs.ChangeTo(true);
			}
			catch (Exception ex)
			{
				ServiceInfo = null;
				base.CheckServiceInfo(ex, srs);
			}

			TWL("ModifyOrCreate", srs);
			return srs;
		}

		/// <summary>
		/// This operation sends an update to the attributes in this scope.
		/// </summary>
		/// <param name="dtoPreferences">The user preferences scope with its attributes.</param>
		public void ModifyOrCreateAsync(UserPreferencesDTO dtoPreferences)
		{
			TWE("ModifyOrCreateAsync", "Scope = '" + dtoPreferences.scope + "' - UserId = '" + dtoPreferences.userId.fullyQualifiedUserId + "'");

			try
			{
				m_UserPreferencesService.Url = base.ServiceInfo.URI;
				m_UserPreferencesService.Proxy = base.ServiceInfo.Proxy;
				if (!String.IsNullOrEmpty(AuthenticationStatement))
					m_UserPreferencesService.SoapHeaderAuthenticationValue = CreateSoapHeaderAuthentication();

				ModifyOrCreateRequest mocr = new ModifyOrCreateRequest();
				mocr.preferences = dtoPreferences;
				m_UserPreferencesService.modifyOrCreateAsync(mocr);
			}
			catch (System.Net.WebException ex)
			{
				if (Trace.Active)
					Trace.WriteLine("Error in ModifyOrCreateAsync", "SYPRF");
				base.ServiceInfo = this.GetServiceInfo();
				if (base.ServiceInfo == null)
				{
					if (Trace.Active)
						Trace.WriteLine(ex.Message, "SYPRF");
					throw ex;
				}
			}
			catch (Exception ex)
			{
				TW(ex.Message + "\n" + ex.StackTrace);
				if (ex is System.Web.Services.Protocols.SoapException)
				{
					System.Web.Services.Protocols.SoapException soapEx = (ex as System.Web.Services.Protocols.SoapException);
					if (soapEx.Detail != null)
						TW("SoapException Details: " + soapEx.Detail.InnerXml);
				}
				throw ex;
			}

			TWL("ModifyOrCreateAsync", null);
		}

		#endregion

		#region Retrieve
		/// <summary>
		/// This operation retrieves an identified user preferences scope.
		/// </summary>
		/// <param name="sScope">The user preferences scope to be retieved.</param>
		/// <param name="dtoUser">Identifies the creator of the user preferences scope complex type.</param>
		public UserPreferencesDtoResultArgs Retrieve(string sScope, UserIdentityDTO dtoUser)
		{
			TWE("Retrieve", "Scope = '" + sScope + "' - User = '" + dtoUser.fullyQualifiedUserId + "'");

			// Stays unsuccessful and without preferences when the call fails.
			UserPreferencesDtoResultArgs resultArgs = new UserPreferencesDtoResultArgs(false);
			try
			{
				m_UserPreferencesService.Url = base.ServiceInfo.URI;
				m_UserPreferencesService.Proxy = base.ServiceInfo.Proxy;
				if (!String.IsNullOrEmpty(AuthenticationStatement))
					m_UserPreferencesService.SoapHeaderAuthenticationValue = CreateSoapHeaderAuthentication();

				RetrieveRequest rr = new RetrieveRequest();
				rr.scope = sScope;
				rr.userId = dtoUser;

				// Only the result field of the response is kept; this constructor marks the result
				// as successful.
				resultArgs = new UserPreferencesDtoResultArgs(m_UserPreferencesService.retrieve(rr).result);
			}
			catch (Exception ex)
			{
				ServiceInfo = null;
				CheckServiceInfo(ex, resultArgs);
			}

			TWL("Retrieve", resultArgs);
			return resultArgs;
		}

		/// <summary>
		/// This operation retrieves an identified user preferences scope.
		/// </summary>
		/// <param name="sScope">The user preferences scope to be retieved.</param>
		/// <param name="dtoUser">Identifies the creator of the user preferences scope complex type.</param>
		public void RetrieveAsync(string sScope, UserIdentityDTO dtoUser)
		{
			TWE("RetrieveAsync", "Scope = '" + sScope + "' - User = '" + dtoUser.fullyQualifiedUserId + "'");

			try
			{
				m_UserPreferencesService.Url = base.ServiceInfo.URI;
				m_UserPreferencesService.Proxy = base.ServiceInfo.Proxy;
				if (!String.IsNullOrEmpty(AuthenticationStatement))
					m_UserPreferencesService.SoapHeaderAuthenticationValue = CreateSoapHeaderAuthentication();

				RetrieveRequest rr = new RetrieveRequest();
				rr.scope = sScope;
				rr.userId = dtoUser;

				m_UserPreferencesService.retrieveAsync(rr);
			}
			catch (System.Net.WebException ex)
			{
				if (Trace.Active)
					Trace.WriteLine("Error in RetrieveAsync", "SYPRF");
				base.ServiceInfo = this.GetServiceInfo();
				if (base.ServiceInfo == null)
				{
					if (Trace.Active)
						Trace.WriteLine(ex.Message, "SYPRF");
					throw ex;
				}
			}
			catch (Exception ex)
			{
				TW(ex.Message + "\n" + ex.StackTrace);
				if (ex is System.Web.Services.Protocols.SoapException)
				{
					System.Web.Services.Protocols.SoapException soapEx = (ex as System.Web.Services.Protocols.SoapException);
					if (soapEx.Detail != null)
						TW("SoapException Details: " + soapEx.Detail.InnerXml);
				}
				throw ex;
			}

			TWL("RetrieveAsync", null);
		}

		#endregion
		#endregion

		#region Events
		/// <summary>
		/// Das DeleteCompleted Ereignis tritt auf, wenn die delete-Operation beendet wird.
		/// </summary>
		public event deleteCompletedEventHandler DeleteCompleted;

		/// <summary>
		/// Das DeleteScopeCompleted Ereignis tritt auf, wenn die deleteScope-Operation beendet wird.
		/// </summary>
		public event deleteScopeCompletedEventHandler DeleteScopeCompleted;

		/// <summary>
		/// Das ModifyOrCreateCompleted Ereignis tritt auf, wenn die modifyOrCreate-Operation beendet wird.
		/// </summary>
		public event modifyOrCreateCompletedEventHandler ModifyOrCreateCompleted;

		/// <summary>
		/// Das RetrieveCompleted Ereignis tritt auf, wenn die retrieve-Operation beendet wird.
		/// </summary>
		public event retrieveCompletedEventHandler RetrieveCompleted;
		#endregion

		#region Properties

		/// <summary>
		/// Gibt das WebService-Objekt zurück.
		/// </summary>
		protected UserPreferences_Service WebService
		{
			// Gives derived classes the same proxy that the service methods configure, including
			// its current Url and header.
			get { return m_UserPreferencesService; }
		}

		#endregion

		#region Trace

		/// <summary>
		/// Writes the entry of a method, with its parameters when there are any.
		/// </summary>
		private void TWE(string sName, string sParameters)
		{
			if (String.IsNullOrEmpty(sParameters))
				TW(sName + " (E)");
			else
				TW(sName + " (E) - " + sParameters);
		}

		/// <summary>
		/// Writes the exit of a method; null is passed by methods that return nothing.
		/// </summary>
		void TWL(string sName, object oReturn)
		{
			if (oReturn == null)
				TW(sName + " (L)");
			else
				TW(sName + " (L) - Return = " + oReturn.ToString());
		}

		/// <summary>
		/// All traces of this class are written under the category SYUPS, while failover messages
		/// use SYPRF.
		/// </summary>
		void TW(string sText)
		{
			if (!Trace.Active)
				return;
			Trace.WriteLine(sText, "SYUPS");
		}

		#endregion
	}

	/// <summary>
	/// Result of Retrieve that carries the loaded preferences scope next to the success flag.
	/// </summary>
	public class UserPreferencesDtoResultArgs : ServiceResultArgs
	{
		private UserPreferencesDTO m_UserPreferencesDTO;

		internal UserPreferencesDtoResultArgs(bool Successful)
			:
			base(Successful)
		{
		}

		internal UserPreferencesDtoResultArgs(UserPreferencesDTO UserPreferencesDTO)
			:
			base(true)
		{
			m_UserPreferencesDTO = UserPreferencesDTO;
		}

		internal UserPreferencesDtoResultArgs(Exception ex)
			:
			base(ex)
		{
		}

		/// <summary>
		/// Holds a value only when the success constructor taking a DTO was used; it is null after
		/// a failure.
		/// </summary>
		public UserPreferencesDTO UserPreferencesDTO
		{
			get { return m_UserPreferencesDTO; }
		}
	}
}
