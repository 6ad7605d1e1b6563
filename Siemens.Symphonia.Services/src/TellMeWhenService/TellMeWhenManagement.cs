/*
 * Wraps a generated SOAP proxy for creating, changing, listing and deleting observations, on top
 * of the endpoint and connection handling inherited from Service. The constructor configures the
 * proxy and subscribes to its four completion events, which are re-raised with this object as
 * sender. Start initialises the base with the credentials and the service name taken from the
 * proxy's initial URL, then records the endpoint the base selected. Each request first passes
 * through PrepareServiceParameter, which points the proxy at the current endpoint and attaches the
 * authentication header. A WebException is absorbed by storing a replacement endpoint and clearing
 * ServiceInfo, so the call yields null or nothing, except in SetObservation, which rethrows when
 * no replacement exists; other exceptions are traced and rethrown.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Xml.Serialization;
using System.Security.Cryptography.X509Certificates;
using System.Diagnostics;
using System.Web.Services;
using System.Web.Services.Protocols;
using Siemens.Symphonia.Services.TellMeWhenWebService;

namespace Siemens.Symphonia.Services.TellMeWhenService
{
	public class TellMeWhenManagement : Service, ITellMeWhenManagement
	{

		//--------------------------------------------------------------------------------
		#region Events
		//
		// Events
		//
		//--------------------------------------------------------------------------------
		public event Siemens.Symphonia.Services.TellMeWhenWebService.deleteObservationCompletedEventHandler DeleteObservationCompleted;
		/// <summary>
		/// These events carry the proxy's completion arguments unchanged and fire only for requests
		/// started by the Async methods.
		/// </summary>
		public event Siemens.Symphonia.Services.TellMeWhenWebService.getObservationsCompletedEventHandler GetObservationsCompleted;
		public event Siemens.Symphonia.Services.TellMeWhenWebService.modifyObservationCompletedEventHandler ModifyObservationCompleted;
		public event Siemens.Symphonia.Services.TellMeWhenWebService.setObservationCompletedEventHandler SetObservationCompleted;


		#endregion

		//--------------------------------------------------------------------------------
		#region Fields
		//
		// Variables
		//
		//--------------------------------------------------------------------------------
		private TellMeWhenService_Service m_TellMeWhenService = null;
		/// <summary>
		/// Set once in the constructor and used both to start the base and to fetch the endpoint
		/// list.
		/// </summary>
		private string m_sServiceName = null;
		/// <summary>
		/// Pool of candidate endpoints that GetServiceInfo draws from; the current one is removed
		/// before each choice, so it is not picked again until the pool has been emptied and
		/// refilled.
		/// </summary>
		private List<ServiceParameter> m_listServices = new List<ServiceParameter>();
		/// <summary>
		/// Endpoint last recorded by Start or by a WebException handler; kept separately from the
		/// base ServiceInfo, which those handlers clear.
		/// </summary>
		private ServiceParameter m_ServiceInfo = null;

		#endregion

		//--------------------------------------------------------------------------------
		#region Constructors/Destructor
		//
		// Constructors/Destructor
		//
		//--------------------------------------------------------------------------------
		public TellMeWhenManagement()
		{
			m_TellMeWhenService = new TellMeWhenService_Service();
			// The timeout is in milliseconds, read from the machine registry with 15000 passed as
			// the default value.
			m_TellMeWhenService.Timeout = Siemens.Runtime.Registry.ReadInt32(Siemens.Runtime.Registry.RegistryRoots.Machine, @"SOFTWARE\Elmerio\PridaLor", "SoapRequestTimeout", 15000/*msec*/);
			m_TellMeWhenService.UserAgent = UserAgent;

			// Hooking the proxy's events once here routes every async completion through the
			// private handlers below for the life of this object.
			m_TellMeWhenService.deleteObservationCompleted += new Siemens.Symphonia.Services.TellMeWhenWebService.deleteObservationCompletedEventHandler(m_TellMeWhenService_deleteObservationCompleted);
			m_TellMeWhenService.getObservationsCompleted += new Siemens.Symphonia.Services.TellMeWhenWebService.getObservationsCompletedEventHandler(m_TellMeWhenService_getObservationsCompleted);
			m_TellMeWhenService.modifyObservationCompleted += new Siemens.Symphonia.Services.TellMeWhenWebService.modifyObservationCompletedEventHandler(m_TellMeWhenService_modifyObservationCompleted);
			m_TellMeWhenService.setObservationCompleted += new Siemens.Symphonia.Services.TellMeWhenWebService.setObservationCompletedEventHandler(m_TellMeWhenService_setObservationCompleted);

			// Taken before any endpoint is chosen, so it derives from the proxy's initial URL
			// rather than from a selected endpoint.
			m_sServiceName = GetServiceNameFromUrl(m_TellMeWhenService.Url);
		}

		#endregion

		//--------------------------------------------------------------------------------
		#region Methods
		//--------------------------------------------------------------------------------
		// Start()
		//--------------------------------------------------------------------------------
		public ServiceResultArgs Start(string sServer, int iPort, string sUser, string sPassword, bool bUseHttps, bool bUseStandardProxy, bool bUseSingleSignOn)
		{
			ServiceResultArgs result;

			result = Init1( sServer, iPort, sUser, sPassword, bUseHttps, bUseStandardProxy, bUseSingleSignOn, m_sServiceName, "" );
			// ServiceInfo is read right after Init1, so m_ServiceInfo holds whatever endpoint the
			// base settled on, possibly null.
			m_ServiceInfo = ServiceInfo;

			// When no endpoint was found, the result from Init1 is altered through ChangeTo with a
			// no-service text rather than replaced.
			if (m_ServiceInfo == null)
			{
				result.ChangeTo("no service found", "reconnect is started");
			}
			return result;
		}

		#endregion

		//--------------------------------------------------------------------------------
		#region Event Handler
		//
		// Event Handler
		//
		//-------------------------------------------------------------------------------- 
		private void m_TellMeWhenService_setObservationCompleted(object sender, Siemens.Symphonia.Services.TellMeWhenWebService.setObservationCompletedEventArgs e)
		{
			// The null check skips raising when nobody subscribed; passing this as sender keeps
			// the proxy hidden from subscribers.
			if (SetObservationCompleted != null)
			{
				SetObservationCompleted(this, e);
			}
		}

		private void m_TellMeWhenService_modifyObservationCompleted(object sender, Siemens.Symphonia.Services.TellMeWhenWebService.modifyObservationCompletedEventArgs e)
		{
			if (ModifyObservationCompleted != null)
			{
				ModifyObservationCompleted(this, e);
			}
		}

		private void m_TellMeWhenService_getObservationsCompleted(object sender, Siemens.Symphonia.Services.TellMeWhenWebService.getObservationsCompletedEventArgs e)
		{
			if (GetObservationsCompleted != null)
			{
				GetObservationsCompleted(this, e);
			}
		}

		private void m_TellMeWhenService_deleteObservationCompleted(object sender, Siemens.Symphonia.Services.TellMeWhenWebService.deleteObservationCompletedEventArgs e)
		{
			if (DeleteObservationCompleted != null)
			{
				DeleteObservationCompleted(this, e);
			}
		}

		#endregion

		//--------------------------------------------------------------------------------
		#region Serive Utilities
		//
		// Service Utilities
		//
		//--------------------------------------------------------------------------------
		private ServiceParameter GetServiceInfo()
		{
			ServiceParameter serviceInfo = null;

			// Connected is cleared first and set true again only once an entry has been taken from
			// the pool.
			Connected = false;

			// Dropping the current endpoint keeps the next choice away from the one just used, as
			// long as other entries remain.
			if ((m_ServiceInfo != null) && (m_listServices.Contains(m_ServiceInfo)))
			{
				m_listServices.Remove(m_ServiceInfo);
			}

			// An empty pool is refilled with every endpoint the base reports for this service
			// name.
			if (m_listServices.Count < 1)
			{
				m_listServices.AddRange(GetServiceInfosEx(m_sServiceName, "").Services);
			}

			if (m_listServices.Count > 1)
			{
				// With several candidates one is picked at random: for 3 entries and Next()
				// returning 7, 7 % 3 = 1 selects the second entry; unchecked truncates the long
				// tick count to an int seed.
				int iIndex = new Random(unchecked((int)DateTime.Now.Ticks)).Next() % m_listServices.Count;

				serviceInfo = m_listServices[iIndex];
				Connected = true;

				if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("service found and select on this server: " + serviceInfo.URI, "SYTEL");
			}
			else
			{
				// The else branch takes the first entry directly.
				serviceInfo = m_listServices[0];
				Connected = true;

				if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("only one service found at this server: " + serviceInfo.URI, "SYTEL");
			}
			return serviceInfo;
		}

		/// <summary>
		/// Wraps the statement under the fixed key AUTHN_STATEMENT for the proxy's SOAP header.
		/// </summary>
		private SoapHeaderAuthentication CreateSoapHeaderAuthentication(string authenticationStatement)
		{
			return new SoapHeaderAuthentication
			{
				Key = "AUTHN_STATEMENT",
				Value = authenticationStatement
			};
		}

		private bool PrepareServiceParameter()
		{
			bool bSuccessful = false;

			// With no endpoint set, GetServiceToUse is asked to pick one, and the proxy is
			// configured only on success; false makes the caller skip the request entirely.
			if (ServiceInfo == null)
			{
				ServiceResultArgs result = GetServiceToUse(null);
				if (result.Successful)
				{
					SetParameter();
					bSuccessful = true;
				}
				else
				{
					TW("no TMW Management service available, reconnect for this service is started");
					bSuccessful = false;
				}
			}
			else
			{
				// An endpoint already exists, so the proxy is reconfigured for it before every
				// call, which picks up any endpoint change since the last request.
				SetParameter();
				bSuccessful = true;
			}
			return bSuccessful;
		}

		private void SetParameter()
		{
			m_TellMeWhenService.Url = ServiceInfo.URI;
			m_TellMeWhenService.Proxy = ServiceInfo.Proxy;

			// SetConnectionPool receives the same URI the proxy was just pointed at.
			SetConnectionPool(ServiceInfo.URI);

			string authenticationStatement = AuthenticationStatement;
			// An empty statement leaves the header property as it was, so a header set by an
			// earlier call stays on the proxy.
			if (!string.IsNullOrEmpty(authenticationStatement))
			{
				m_TellMeWhenService.SoapHeaderAuthenticationValue = CreateSoapHeaderAuthentication(authenticationStatement);
			}
		}
		#endregion

		//--------------------------------------------------------------------------------
		#region ServiceEsentials
		//
		// Service Essentials
		//
		//--------------------------------------------------------------------------------
		public string DeleteObservation( ObservationId observationId )
		{
			// The id is dereferenced for tracing before the try, so a null argument throws outside
			// the handlers below.
			TWE("DeleteObservation", "Id = '" + observationId.observationId + "'");
			DeleteObservationReply reply = null;

			try 
			{
				if (PrepareServiceParameter())
				{
					DeleteObservationReq deleteObservationReq = new DeleteObservationReq();
					deleteObservationReq.observationId = observationId;
					reply = m_TellMeWhenService.deleteObservation(deleteObservationReq);
				}
			} 
			catch (WebException ex)
			{
				if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("Error in DeleteObservation", "SYTEL");

				// A transport failure is not reported to the caller: a replacement endpoint is
				// stored and ServiceInfo cleared, so the next PrepareServiceParameter goes through
				// GetServiceToUse, while reply stays null.
				m_ServiceInfo = GetServiceInfo(ex);
				ServiceInfo = null;
			}
			catch (Exception ex)
			{
				// Any other failure, SOAP faults included, is traced with its stack trace and, for
				// a SoapException with detail, the detail XML, then rethrown.
				TW(ex.Message + "\n" + ex.StackTrace);
				SoapException sea = ex as SoapException;
				if (sea != null && sea.Detail != null)
					TW("SoapException Details: " + sea.Detail.InnerXml);
				throw ex;
			}
			
			TWL("DeleteObservation", null);

			// Null means preparation failed or the transport failed; otherwise the service's
			// result string is returned.
			return (reply == null ? null : reply.result);
		}

		public void DeleteObservationAsync( ObservationId observationId )
		{
			if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("DeleteObservationAsync-->", "SYTEL");
			try
			{
				// Only starts the request; the reply arrives through DeleteObservationCompleted,
				// and failures while sending are handled as in the synchronous call.
				if (PrepareServiceParameter())
				{
					DeleteObservationReq deleteObservationReq = new DeleteObservationReq();
					deleteObservationReq.observationId = observationId;
					m_TellMeWhenService.deleteObservationAsync( deleteObservationReq );
				}
			}
			catch (WebException ex2)
			{
				if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("Error in DeleteObservationAsync", "SYTEL");

				m_ServiceInfo = GetServiceInfo(ex2);
				ServiceInfo = null;
			}
			catch (Exception ex)
			{
				TW(ex.Message + "\n" + ex.StackTrace);
				SoapException sea = ex as SoapException;
				if (sea != null && sea.Detail != null)
					TW("SoapException Details: " + sea.Detail.InnerXml);
				throw ex;
			}
			if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("DeleteObservationAsync--<", "SYTEL");
		}


		public ObservationData[] GetObservations( ObservingUser observingUser )
		{
			TWE("GetObservations", "UserId = '" + observingUser.observingUser + "'");

			ObservationData[] retVal = null;
			try 
			{
				if (PrepareServiceParameter())
				{
					GetObservationsReq getObservationsReq = new GetObservationsReq();
					getObservationsReq.observingUser = observingUser;
					// retVal stays null when no endpoint could be prepared or the transport
					// failed, which callers cannot tell apart from the service returning null.
					retVal = m_TellMeWhenService.getObservations(getObservationsReq);
				}
			} 
			catch (WebException ex)
			{
				if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("Error in GetObservations", "SYTEL");

				m_ServiceInfo = GetServiceInfo(ex);
				ServiceInfo = null;
			}
			catch (Exception ex)
			{
				TW(ex.Message + "\n" + ex.StackTrace);
				SoapException sea = ex as SoapException;
				if (sea != null && sea.Detail != null)
					TW("SoapException Details: " + sea.Detail.InnerXml);
				throw ex;
			}
			
			TWL("GetObservations", null);

			return retVal;
		}

		public void GetObservationsAsync( ObservingUser observingUser )
		{
			if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("GetObservationsAsync-->", "SYTEL");
			try
			{
				if (PrepareServiceParameter())
				{
					GetObservationsReq getObservationsReq = new GetObservationsReq();
					getObservationsReq.observingUser = observingUser;
					// Results arrive later through GetObservationsCompleted; a WebException raised
					// while sending leaves no event and no return value.
					m_TellMeWhenService.getObservationsAsync( getObservationsReq );
				}
			}
			catch (WebException ex2)
			{
				if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("Error in GetObservationsAsync", "SYTEL");

				m_ServiceInfo = GetServiceInfo(ex2);
				ServiceInfo = null;
			}
			catch (Exception ex)
			{
				TW(ex.Message + "\n" + ex.StackTrace);
				SoapException sea = ex as SoapException;
				if (sea != null && sea.Detail != null)
					TW("SoapException Details: " + sea.Detail.InnerXml);
				throw ex;
			}
			if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("GetObservationsAsync--<", "SYTEL");
		}


		public ObservationId ModifyObservation(ObservationData observationData)
		{
			// Entry and leave are traced under SYTEL directly instead of through TWE and TWL.
			if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("ModifyObservation-->", "SYTEL");
			ModifyObservationReply reply = null;

			try 
			{
				if (PrepareServiceParameter())
				{
					ModifyObservationReq modifyObservationReq = new ModifyObservationReq();
					modifyObservationReq.observationData = observationData ;
					reply = m_TellMeWhenService.modifyObservation(modifyObservationReq);
				}
			} 
			catch (WebException ex)
			{
				if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("Error in ModifyObservation", "SYTEL");

				m_ServiceInfo = GetServiceInfo(ex);
				ServiceInfo = null;
			}
			catch (Exception ex)
			{
				TW(ex.Message + "\n" + ex.StackTrace);
				SoapException sea = ex as SoapException;
				if (sea != null && sea.Detail != null)
					TW("SoapException Details: " + sea.Detail.InnerXml);
				throw ex;
			}

			if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("ModifyObservation--<", "SYTEL");

			// Returns the id from the reply, or null under the same conditions as
			// DeleteObservation.
			return (reply == null ? null : reply.observationId);
		}

		public void ModifyObservationAsync(ObservationData observationData)
		{
			if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("ModifyObservationAsync-->", "SYTEL");
			try
			{
				if (PrepareServiceParameter())
				{
					ModifyObservationReq modifyObservationReq = new ModifyObservationReq();
					modifyObservationReq.observationData = observationData;
					// The completion, including any reply id, is delivered through
					// ModifyObservationCompleted.
					m_TellMeWhenService.modifyObservationAsync( modifyObservationReq );
				}
			}
			catch (WebException ex2)
			{
				if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("Error in ModifyObservationAsync", "SYTEL");

				m_ServiceInfo = GetServiceInfo(ex2);
				ServiceInfo = null;
			}
			catch (Exception ex)
			{
				TW(ex.Message + "\n" + ex.StackTrace);
				SoapException sea = ex as SoapException;
				if (sea != null && sea.Detail != null)
					TW("SoapException Details: " + sea.Detail.InnerXml);
				throw ex;
			}

			if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("ModifyObservationAsync--<", "SYTEL");
		}




		public ObservationId SetObservation(ObservationData observationData)
		{
			if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("SetObservation-->", "SYTEL");
			SetObservationReply reply = null;
			try 
			{
				if (PrepareServiceParameter())
				{
					SetObservationReq setObservationReq = new SetObservationReq();
					setObservationReq.observationData = observationData;
					reply = m_TellMeWhenService.setObservation(setObservationReq);
				}
			} 
			catch (WebException ex)
			{
				if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("Error in SetObservation", "SYTEL");

				m_ServiceInfo = GetServiceInfo(ex);
				ServiceInfo = null;
				// When no replacement endpoint is found, the WebException is traced and rethrown
				// instead of ending in a null result.
				if (m_ServiceInfo == null)
				{
					// Bug14126: now throw exception
					if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine(ex.Message, "SYTEL");
					throw ex;
				}
			}
			catch (Exception ex)
			{
				TW(ex.Message + "\n" + ex.StackTrace);
				SoapException sea = ex as SoapException;
				if (sea != null && sea.Detail != null)
					TW("SoapException Details: " + sea.Detail.InnerXml);
				throw ex;
			}

			if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("SetObservation--<", "SYTEL");
			
			// Null here means preparation failed or a replacement endpoint was found after a
			// transport failure.
			return (reply == null ? null : reply.observationId);
		}


		public void SetObservationAsync(ObservationData observationData)
		{
			if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("SetObservationAsync-->", "SYTEL");
			try
			{
				if (PrepareServiceParameter())
				{
					SetObservationReq setObservationReq = new SetObservationReq();
					setObservationReq.observationData = observationData;
					// The completion is delivered through SetObservationCompleted; unlike the
					// synchronous call, a WebException here is never rethrown.
					m_TellMeWhenService.setObservationAsync( setObservationReq );
				}
			}
			catch (WebException ex2)
			{
				if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("Error in SetObservationAsync", "SYTEL");

				m_ServiceInfo = GetServiceInfo(ex2);
				ServiceInfo = null;
			}
			catch (Exception ex)
			{
				TW(ex.Message + "\n" + ex.StackTrace);
				SoapException sea = ex as SoapException;
				if (sea != null && sea.Detail != null)
					TW("SoapException Details: " + sea.Detail.InnerXml);
				throw ex;
			}

			if (Siemens.Diagnostics.Trace.Active) Siemens.Diagnostics.Trace.WriteLine("SetObservationAsync--<", "SYTEL");
		}
		#endregion

		//--------------------------------------------------------------------------------
		#region Properties
		//
		// Services Properties
		//
		//--------------------------------------------------------------------------------
		protected TellMeWhenService_Service WebService
		{
			// Subclasses get the configured proxy, but SetParameter overwrites its Url and Proxy
			// before the next request.
			get { return m_TellMeWhenService; }
		}
		#endregion

		//--------------------------------------------------------------------------------
		#region Trace
		//
		// Trace
		//
		//--------------------------------------------------------------------------------
		private void TWE(string sName, string sParameters)
		{
			// (E) marks method entry; the parameters are appended only when non-empty.
			if (string.IsNullOrEmpty(sParameters))
			{
				TW(sName + " (E)");
				return;
			}
			TW(sName + " (E) - " + sParameters);
		}

		private void TWL(string sName, object oReturn)
		{
			// Both callers in this class pass null, so leave lines never show a return value.
			if (oReturn == null)
			{
				TW(sName + " (L)");
				return;
			}
			TW(sName + " (L) - Return = " + oReturn.ToString());
		}

		private void TW(string sText)
		{
			// Writes under the SYTMW category, while the other traces in this class use SYTEL, and
			// writes nothing when tracing is off.
			if (!Siemens.Diagnostics.Trace.Active)
			{
				return;
			}
			Siemens.Diagnostics.Trace.WriteLine(sText, "SYTMW");
		}
		#endregion
	}
}
