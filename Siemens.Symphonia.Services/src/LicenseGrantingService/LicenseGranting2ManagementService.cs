/*
 * Client wrapper for a license-granting SOAP service, plus the result objects it returns. Start
 * resolves an endpoint through the inherited Init1. When one is found, SetParameter copies its
 * URI, proxy and optional authentication header onto the client proxy. Each public call follows
 * one pattern: PrepareServiceParameter makes sure a ServiceInfo exists, a request object is filled
 * from the arguments and sent, and the reply is stored in a result object that starts out
 * unsuccessful. On any exception the inherited ServiceInfo is cleared, so the next call looks up
 * an endpoint again before sending.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using Siemens.Diagnostics;
using Siemens.Runtime;
using Siemens.Symphonia.Services.LicenseGrantingWebService;


namespace Siemens.Symphonia.Services.LicenseGrantingService
{
	public class ExtendSessionResultArgs : ServiceResultArgs
	{
		private ExtendLicenseSessionReply m_ExtendLicenseSessionReply;


		public ExtendSessionResultArgs ()
			: base (false)
		{
		}

		public ExtendLicenseSessionReply ExtendLicenseSessionReply
		{
			get
			{
				return m_ExtendLicenseSessionReply;
			}
		}

		/// <summary>
		/// Stores the reply, then marks the result successful through the inherited ChangeTo(bool);
		/// ExtendLicenseSessionReply stays null until this runs.
		/// </summary>
		internal void ChangeTo (ExtendLicenseSessionReply ExtendLicenseSessionReply)
		{
			m_ExtendLicenseSessionReply = ExtendLicenseSessionReply;
			ChangeTo (true);
		}


		/// <summary>
		/// On success the text is the session id directly followed by the validity descriptor's
		/// text, with no separator between them; otherwise it is the fixed word Unsuccessful.
		/// </summary>
		public override string ToString()
		{
			return Successful ?
						m_ExtendLicenseSessionReply.sessionID +
						m_ExtendLicenseSessionReply.licenseValidityDescriptor.ToString() :
						"Unsuccessful";
		}
	}

	public class GetLicensesBoundToUserResultArgs : ServiceResultArgs
	{
		private GetLicensesBoundToUserReply m_GetLicensesBoundToUserReply;

		public GetLicensesBoundToUserResultArgs()
			: base (false)
		{
		}

		public GetLicensesBoundToUserReply GetLicensesBoundToUserReply
		{
			get
			{
				return m_GetLicensesBoundToUserReply;
			}
		}

		internal void ChangeTo (GetLicensesBoundToUserReply ExtendLicenseSessionReply)
		{
			m_GetLicensesBoundToUserReply = ExtendLicenseSessionReply;
			ChangeTo (true);
		}


		/// <summary>
		/// Relies on the reply's own ToString; GetLicensesBoundToUser passes the whole result
		/// object to TWL, which calls this method.
		/// </summary>
		public override string ToString()
		{
			return Successful ?
						m_GetLicensesBoundToUserReply.ToString() :
						"Unsuccessful";
		}
	}


	/// <summary>
	/// LicenseGranting2 Service
	/// </summary>
	public class LicenseGrantingManagement : Service
	{
		/// <summary>
		/// SOAP client proxy that every request goes through; SetParameter overwrites its Url,
		/// Proxy and authentication header for the chosen endpoint.
		/// </summary>
		private LicenseGranting2_Service m_serviceLicenseGranting;
		/// <summary>
		/// Taken from the proxy's initial Url in the constructor; passed to Init1 and to the lookup
		/// of service infos.
		/// </summary>
		private string	m_sServiceName;
		/// <summary>
		/// Endpoint captured by Start; GetServiceInfo removes it from m_listServices before
		/// choosing another.
		/// </summary>
		private ServiceParameter m_ServiceInfo;

		/// <summary>
		/// Candidate endpoints; GetServiceInfosEx refills this list only once it has run empty.
		/// </summary>
		private List<ServiceParameter> m_listServices = new List<ServiceParameter>();



		public LicenseGrantingManagement()
		{
			m_serviceLicenseGranting = new LicenseGranting2_Service();
			// The request timeout comes from a registry value, with 15 * 1000 passed as the
			// default argument.
			m_serviceLicenseGranting.Timeout = (int) Siemens.Runtime.Registry.ReadInt32 (
															"SOFTWARE\\Elmerio\\PridaLor",
															"SoapRequestTimeout",
															15 * 1000);
			m_serviceLicenseGranting.UserAgent = UserAgent;

			// Uses the proxy's initial Url, so it must run before SetParameter replaces Url with
			// an endpoint URI.
			m_sServiceName = GetServiceNameFromUrl (m_serviceLicenseGranting.Url);
		}

		public ServiceResultArgs Start (string sServer,
										int iPort,
										string sUser,
										string sPassword,
										bool bUseHttps,
										bool bUseStandardProxy,
										bool bUseSingleSignOn,
										bool bNewLogin)
		{
			// Same as the full overload, with bUseWinAuth set to false.
			return Start (sServer,
						  iPort,
						  sUser,
						  sPassword,
						  bUseHttps,
						  bUseStandardProxy,
						  bUseSingleSignOn,
						  bNewLogin,
						  false);
		}

		public ServiceResultArgs Start (string sServer,
										int iPort,
										string sUser,
										string sPassword,
										bool bUseHttps,
										bool bUseStandardProxy,
										bool bUseSingleSignOn,
										bool bNewLogin,
										bool bUseWinAuth)
		{
			// Init1 receives the service name from the constructor, an empty string and true in
			// fixed positions; its result is what Start returns, amended below when no endpoint is
			// known.
			ServiceResultArgs ret = Init1 (sServer, iPort, sUser, sPassword,
											bUseHttps, bUseStandardProxy,
											bUseSingleSignOn, bNewLogin,
											m_sServiceName, "", true, bUseWinAuth);
			// A null ServiceInfo after Init1 means no endpoint was found: the result gets the two
			// message texts, and the proxy keeps its previous settings.
			m_ServiceInfo = ServiceInfo;
			if (m_ServiceInfo == null)
			{
				ret.ChangeTo ("no service found", "reconnect is started");
			}
			else
			{
				// Reached only with a non-null ServiceInfo, which SetParameter dereferences.
				SetParameter();
			}
			return ret;
		}

#region Private Functions
		/// <summary>
		/// Picks an endpoint at random from the candidate list, after first dropping the one
		/// captured last, so that one is not returned again while the list still holds others.
		/// Connected is set to false up front and to true once an entry is taken.
		/// </summary>
		private ServiceParameter GetServiceInfo ()
		{
			ServiceParameter si = null;
			Connected = false;

			if (m_ServiceInfo != null && m_listServices.Contains (m_ServiceInfo))
			{
				m_listServices.Remove (m_ServiceInfo);
			}

			if (m_listServices.Count < 1)
			{
				// Reloads every service info for this service name only when the list is empty,
				// for example after its last remaining entry was removed above.
				m_listServices.AddRange (GetServiceInfosEx (m_sServiceName, "").Services);
			}
			if (m_listServices.Count > 1)
			{
				// Seeded from the clock ticks cast to int. Next() is never negative, so the modulo
				// keeps the index in 0..Count-1; for example, with 3 candidates and Next()
				// returning 7, 7 % 3 = 1 selects the second entry.
				Random random = new Random ((int) DateTime.Now.Ticks);
				int i = random.Next () % m_listServices.Count;
				si = m_listServices[i];
				Connected = true;
				if (Trace.Active) Trace.WriteLine ("service found and select on this server: " + si.URI, "SYTEL");
			}
			else
			{
				// Single-candidate case: the first entry is taken directly.
				si = m_listServices[0];
				Connected = true;
				if (Trace.Active) Trace.WriteLine ("only one service found at this server: " + si.URI, "SYTEL");
			}
			return si;
		}

		private SoapHeaderAuthentication CreateSoapHeaderAuthentication (string AuthenticationStatement )
		{
			// The header key is the fixed AUTHN_STATEMENT, and the value is the statement passed
			// in.
			SoapHeaderAuthentication SoapHeaderAuthenticationValue = new SoapHeaderAuthentication
			{
				Key = "AUTHN_STATEMENT",
				Value = AuthenticationStatement
			};
			return SoapHeaderAuthenticationValue;
		}

		/// <summary>
		/// Returns true when an endpoint is already set or the inherited GetServiceToUse finds one.
		/// On false the caller sends nothing, and its result stays unsuccessful without an
		/// exception.
		/// </summary>
		private bool PrepareServiceParameter()
		{
			bool brc = false;

			if (ServiceInfo == null)
			{
				if (GetServiceToUse (null).Successful)
				{
					brc = true;
				}
				else
				{
					TW ("no LicenseGranting service available, reconnect for this service is started");
					brc = false;
				}
			}
			else
			{
				brc = true;
			}

			return brc;
		}

		/// <summary>
		/// Points the proxy at the current ServiceInfo: URI, proxy and connection pool follow it.
		/// The authentication header is attached only when the inherited AuthenticationStatement is
		/// non-empty; otherwise any header set earlier stays on the proxy.
		/// </summary>
		private void SetParameter()
		{
			m_serviceLicenseGranting.Url = ServiceInfo.URI;
			m_serviceLicenseGranting.Proxy = ServiceInfo.Proxy;
			SetConnectionPool (ServiceInfo.URI);


			string AuthenticationStatement = this.AuthenticationStatement;
			if (!string.IsNullOrEmpty (AuthenticationStatement))
			{
				m_serviceLicenseGranting.SoapHeaderAuthenticationValue
					 = CreateSoapHeaderAuthentication (AuthenticationStatement);
			}
		}
#endregion

#region Public Functions
		public ExtendSessionResultArgs ExtendSession (
										string sSessionId,
										int iLeaseTime)
		{
			// Trace.Active is checked first, so the argument text is not built when tracing is
			// off.
			if (Trace.Active) TWE ("ExtendSession", "SessionId = '" + sSessionId + "' - LeaseTime = " + iLeaseTime.ToString());

			ExtendLicenseSessionReply extendLicenseSessionReply = null;
			// Starts unsuccessful; it becomes successful only when the SOAP call returns and
			// ChangeTo stores the reply.
			ExtendSessionResultArgs ret = new ExtendSessionResultArgs();

			try
			{
				if (PrepareServiceParameter()) 
				{
					ExtendLicenseSessionRequest request = new ExtendLicenseSessionRequest();

					request.leaseTime = iLeaseTime;
					request.sessionID = sSessionId;

					// If this call throws, ChangeTo is skipped and control goes to the catch
					// below.
					extendLicenseSessionReply = m_serviceLicenseGranting.extendSession (request);
					ret.ChangeTo (extendLicenseSessionReply);
				}
			}
			catch (Exception ex)
			{
				// The exception is wrapped and handed to the inherited
				// GetServiceInfo(ServiceResultArgs), and the exception it reports is copied into
				// the result. Clearing ServiceInfo then makes the next PrepareServiceParameter
				// look up an endpoint again.
				ServiceResultArgs serviceInfoResult = GetServiceInfo (new ServiceResultArgs (ex));
				ret.ChangeTo (serviceInfoResult.Exception);
				ServiceInfo = null;
			}

			// On success this traces the session id and descriptor as built by
			// ExtendSessionResultArgs.ToString.
			if (Trace.Active) TWL ("ExtendSession", ret.ToString());
			return ret;
		}

		public GetLicensesBoundToUserResultArgs GetLicensesBoundToUser (string sUserId)
		{
			if (Trace.Active) TWE ("GetLicensesBoundToUser", "UserID = '" + sUserId + "'");

			GetLicensesBoundToUserReply licensesBoundToUserReply = null;
			GetLicensesBoundToUserResultArgs ret = new GetLicensesBoundToUserResultArgs();

			try
			{
				if (PrepareServiceParameter()) 
				{
					GetLicensesBoundToUserRequest request = new GetLicensesBoundToUserRequest();

					request.userID = sUserId;

					licensesBoundToUserReply = m_serviceLicenseGranting.getLicensesBoundToUser (request);
					ret.ChangeTo (licensesBoundToUserReply);
				}
			}
			catch (Exception ex)
			{
				ServiceResultArgs serviceInfoResult = GetServiceInfo (new ServiceResultArgs (ex));
				ret.ChangeTo (serviceInfoResult.Exception);
				ServiceInfo = null;
			}

			// The result object itself is passed here rather than its text; TWL calls ToString on
			// it.
			if (Trace.Active) TWL ("GetLicensesBoundToUser", ret);
			return ret;
		}

		/// <summary>
		/// Follows the same prepare, send and catch steps as ExtendSession; the reply lands in a
		/// RequestLicenseFeatureReplyResultArgs.
		/// </summary>
		public RequestLicenseFeatureReplyResultArgs ReleaseFloatingLicense (
										string sSessionId,
										string versionID,
										string productID,
										string featureID,
										int    releaseQuantity)
		{
			if (Trace.Active) TWE ("ReleaseFloatingLicense", "SessionId = '" + sSessionId +
												 "' - VersionId = '" + versionID +
												 "' - ProduktId = '" + productID +
												 "' - FeatureId = '" + featureID +
												 "' - ReleaseQuantity = '" + releaseQuantity.ToString() + "'");

			RequestLicenseFeatureReply requestLicenseFeatureReply = null;
			RequestLicenseFeatureReplyResultArgs ret = new RequestLicenseFeatureReplyResultArgs();

			try
			{
				if (PrepareServiceParameter()) 
				{
					ReleaseFloatingLicenseRequest request = new ReleaseFloatingLicenseRequest();

					request.sessionID		= sSessionId;
					request.versionID		= versionID;
					request.productID		= productID;
					request.featureID		= featureID;
					request.releaseQuantity	= releaseQuantity;

					requestLicenseFeatureReply = m_serviceLicenseGranting.releaseFloatingLicense (request);
					ret.ChangeTo (requestLicenseFeatureReply);
				}
			}
			catch (Exception ex)
			{
				ServiceResultArgs serviceInfoResult = GetServiceInfo (new ServiceResultArgs (ex));
				ret.ChangeTo (serviceInfoResult.Exception);
				ServiceInfo = null;
			}

			if (Trace.Active) TWL ("ReleaseFloatingLicense", ret.ToString());
			return ret;
		}

		public RequestLicenseFeatureReplyResultArgs RequestFloatingLicense (
										string sSessionId,
										string versionID,
										string productID,
										string featureID,
										int    releaseQuantity)
		{

			if (Trace.Active) TWE ("RequestFloatingLicense", "SessionId = '"   + sSessionId +
												 "' - VersionId = '"   + versionID +
												 "' - ProduktId = '"   + productID +
												 "' - FeatureId = '"   + featureID +
												 "' - ReleaseQuantity = '" + releaseQuantity.ToString() + "'");

			RequestLicenseFeatureReply requestLicenseFeatureReply = null;
			RequestLicenseFeatureReplyResultArgs ret = new RequestLicenseFeatureReplyResultArgs();
			try
			{
				if (PrepareServiceParameter()) 
				{
					RequestFloatingLicenseRequest request = new RequestFloatingLicenseRequest();

					request.sessionID		  = sSessionId;
					request.versionID		  = versionID;
					request.productID		  = productID;
					request.featureID		  = featureID;
					// The argument named releaseQuantity is sent as requestedQuantity here.
					request.requestedQuantity = releaseQuantity;

					requestLicenseFeatureReply = m_serviceLicenseGranting.requestFloatingLicense (request);
					ret.ChangeTo (requestLicenseFeatureReply);
				}
			}
			catch (Exception ex)
			{
				ServiceResultArgs serviceInfoResult = GetServiceInfo (new ServiceResultArgs (ex));
				ret.ChangeTo (serviceInfoResult.Exception);
				ServiceInfo = null;
			}

			if (Trace.Active) TWL ("RequestFloatingLicense", ret.ToString());
			return ret;
		}

		public RequestLicenseFeatureReplyResultArgs RequestMappedLicense (
										string licenseID)
		{
			if (Trace.Active) TWE ("RequestMappedLicense", "LicenseID = '" + licenseID + "'");

			RequestLicenseFeatureReply requestLicenseFeatureReply = null;
			RequestLicenseFeatureReplyResultArgs ret = new RequestLicenseFeatureReplyResultArgs();
			try
			{
				if (PrepareServiceParameter()) 
				{
					RequestMappedLicenseRequest request = new RequestMappedLicenseRequest();

					// The licenseID argument fills the request's licenseeID field.
					request.licenseeID = licenseID;

					requestLicenseFeatureReply = m_serviceLicenseGranting.requestMappedLicense (request);
					ret.ChangeTo (requestLicenseFeatureReply);
				}
			}
			catch (Exception ex)
			{
				ServiceResultArgs serviceInfoResult = GetServiceInfo (new ServiceResultArgs (ex));
				ret.ChangeTo (serviceInfoResult.Exception);
				ServiceInfo = null;
			}

			if (Trace.Active) TWL ("RequestMappedLicense", ret.ToString());
			return ret;
		}

		/// <summary>
		/// Arguments come in the order product, feature, version, unlike the floating-license
		/// calls, which take the version before the product.
		/// </summary>
		public RequestLicenseFeatureReplyResultArgs RequestSystemLicense (
		                                string productID,
		                                string featureID,
		                                string versionID)
		{
			if (Trace.Active) TWE ("RequestSystemLicense",  "ProductID = '" + productID + 
															"' - FeatureID = '" + featureID +
															"' - VersionID = '" + versionID + "'");

			RequestLicenseFeatureReply requestLicenseFeatureReply = null;
			RequestLicenseFeatureReplyResultArgs ret = new RequestLicenseFeatureReplyResultArgs();

			try
			{
				if (PrepareServiceParameter()) 
				{
					RequestSystemLicenseRequest request = new RequestSystemLicenseRequest();

					request.productID = productID;
					request.featureID = featureID;
					request.versionID = versionID;

					requestLicenseFeatureReply = m_serviceLicenseGranting.requestSystemLicense (request);
					ret.ChangeTo (requestLicenseFeatureReply);
				}
			}
			catch (Exception ex)
			{
				ServiceResultArgs serviceInfoResult = GetServiceInfo (new ServiceResultArgs (ex));
				ret.ChangeTo (serviceInfoResult.Exception);
				ServiceInfo = null;
			}

			if (Trace.Active) TWL ("RequestSystemLicense", ret.ToString());
			return ret;
		}

		public RequestLicenseFeatureReplyResultArgs RequestUserBoundLicense (
										string sSessionId,
										string sUserId,
										string productID,
										string featureID,
										string versionID)
		{
			if (Trace.Active) TWE ("RequestUserBoundLicense", "SessionId = '" + sSessionId + 
															   "' - UserID = '"   + sUserId + 
															   "' - ProductID = '" + productID  +
															   "' - FeatureID = '" + featureID  +
															   "' - VersionID = '" + versionID + "'");

			RequestLicenseFeatureReply requestLicenseFeatureReply = null;
			RequestLicenseFeatureReplyResultArgs ret = new RequestLicenseFeatureReplyResultArgs();

			try
			{
				if (PrepareServiceParameter()) 
				{
					RequestUserBoundLicenseRequest request = new RequestUserBoundLicenseRequest();

					request.sessionID = sSessionId;
					request.userID    = sUserId;
					request.productID = productID;
					request.featureID = featureID;
					request.versionID = versionID;

					requestLicenseFeatureReply = m_serviceLicenseGranting.requestUserBoundLicense (request);
					ret.ChangeTo (requestLicenseFeatureReply);
				}
			}
			catch (Exception ex)
			{
				ServiceResultArgs serviceInfoResult = GetServiceInfo (new ServiceResultArgs (ex));
				ret.ChangeTo (serviceInfoResult.Exception);
				ServiceInfo = null;
			}

			if (Trace.Active) TWL ("RequestUserBoundLicense", ret.ToString());
			return ret;
		}

		/// <summary>
		/// Only the lease time is sent; the reply is kept in a StartLicenseSessionReplyResultArgs.
		/// </summary>
		public StartLicenseSessionReplyResultArgs StartSession (
		                                int    leaseTime)
		{
			if (Trace.Active) TWE ("StartSession", "LeaseTime = '" + leaseTime.ToString() + "'");

			StartLicenseSessionReply startLicenseSessionReply = null;
			StartLicenseSessionReplyResultArgs ret = new StartLicenseSessionReplyResultArgs();

			try
			{
				if (PrepareServiceParameter()) 
				{
					StartLicenseSessionRequest request = new StartLicenseSessionRequest();

					request.leaseTime = leaseTime;

					startLicenseSessionReply = m_serviceLicenseGranting.startSession (request);
					ret.ChangeTo (startLicenseSessionReply);
				}
			}
			catch (Exception ex)
			{
				ServiceResultArgs serviceInfoResult = GetServiceInfo (new ServiceResultArgs (ex));
				ret.ChangeTo (serviceInfoResult.Exception);
				ServiceInfo = null;
			}

			if (Trace.Active) TWL ("StartSession", ret.ToString());
			return ret;
		}

		public StopLicenseSessionReplyResultArgs StopSession (
											string sSessionId)
		{
			if (Trace.Active) TWE ("StopSession", "SessionID = '" + sSessionId + "'");

			StopLicenseSessionReply stopLicenseSessionReply = null;
			StopLicenseSessionReplyResultArgs ret = new StopLicenseSessionReplyResultArgs();

			try
			{
				// As in every call here, a false result from PrepareServiceParameter returns an
				// unsuccessful result with no exception.
				if (PrepareServiceParameter()) 
				{
					StopLicenseSessionRequest request = new StopLicenseSessionRequest();

					request.sessionID = sSessionId;

					stopLicenseSessionReply = m_serviceLicenseGranting.stopSession (request);
					ret.ChangeTo (stopLicenseSessionReply);
				}
			}
			catch (Exception ex)
			{
				ServiceResultArgs serviceInfoResult = GetServiceInfo (new ServiceResultArgs (ex));
				ret.ChangeTo (serviceInfoResult.Exception);
				ServiceInfo = null;
			}

			if (Trace.Active) TWL ("StopSession", ret.ToString());
			return ret;
		}
#endregion

		/// <summary>
		/// Exposes the client proxy to derived classes, so they can read or change its settings
		/// outside SetParameter.
		/// </summary>
		protected LicenseGranting2_Service WebService
		{
			get
			{
				return m_serviceLicenseGranting;
			}
		}

		/// <summary>
		/// Entry trace: the name and the marker (E), plus " - " and the parameter text when that
		/// text is not empty.
		/// </summary>
		private void TWE (string sName, string sParameters)
		{
			if (Trace.Active == false) return;

			if (string.IsNullOrEmpty (sParameters))
			{
				TW (sName + " (E)");
			}
			else
			{
				TW (sName + " (E) - " + sParameters);
			}
		}

		/// <summary>
		/// Exit trace: the name and the marker (L), plus the return object's ToString when the
		/// object is not null.
		/// </summary>
		private void TWL (string sName, object oReturn)
		{
			if (Trace.Active == false) return;

			if (oReturn == null)
			{
				TW (sName + " (L)");
			}
			else
			{
				TW (sName + " (L) - Return = " + oReturn.ToString());
			}
		}

		/// <summary>
		/// The trace output of this class goes through here under the SYLIC category, except in
		/// GetServiceInfo, which writes under SYTEL.
		/// </summary>
		private void TW (string sText)
		{
			if (Trace.Active == false) return;
			Trace.WriteLine (sText, "SYLIC");
		}
	}


	//
	// class RequestLicenseFeatureReplyResultArgs
	//
	public class RequestLicenseFeatureReplyResultArgs : ServiceResultArgs
	{
		/// <summary>
		/// The release, floating, mapped, system and user-bound license calls all return their
		/// reply in this one result type.
		/// </summary>
		private RequestLicenseFeatureReply m_RequestLicenseFeatureReply;


		public RequestLicenseFeatureReplyResultArgs()
			: base (false)
		{
		}

		public RequestLicenseFeatureReply RequestLicenseFeatureReply
		{
			get
			{
				return m_RequestLicenseFeatureReply;
			}
		}

		internal void ChangeTo (RequestLicenseFeatureReply RequestLicenseFeatureReply)
		{
			m_RequestLicenseFeatureReply = RequestLicenseFeatureReply;
			ChangeTo (true);
		}


		/// <summary>
		/// On success this calls ToString on the stored reply.
		/// </summary>
		public override string ToString()
		{
			return Successful ?
						m_RequestLicenseFeatureReply.ToString() :
						"Unsuccessful";
		}
	}

	//
	// class StartLicenseSessionReplyResultArgs
	//
	public class StartLicenseSessionReplyResultArgs : ServiceResultArgs
	{
		private StartLicenseSessionReply m_StartLicenseSessionReply;


		public StartLicenseSessionReplyResultArgs()
			: base (false)
		{
		}

		public StartLicenseSessionReply StartLicenseSessionReply
		{
			get
			{
				return m_StartLicenseSessionReply;
			}
		}

		internal void ChangeTo (StartLicenseSessionReply StartLicenseSessionReply)
		{
			// Stores the reply, then marks the result successful; the reply property stays null
			// until then.
			m_StartLicenseSessionReply = StartLicenseSessionReply;
			ChangeTo (true);
		}


		public override string ToString()
		{
			return Successful ?
						m_StartLicenseSessionReply.ToString() :
						"Unsuccessful";
		}
	}

	//
	// class StopLicenseSessionReplyResultArgs
	//
	public class StopLicenseSessionReplyResultArgs : ServiceResultArgs
	{
		private StopLicenseSessionReply m_StopLicenseSessionReply;


		public StopLicenseSessionReplyResultArgs()
			: base (false)
		{
		}

		public StopLicenseSessionReply StopLicenseSessionReply
		{
			get
			{
				return m_StopLicenseSessionReply;
			}
		}

		internal void ChangeTo (StopLicenseSessionReply StopLicenseSessionReply)
		{
			// Stores the reply, then marks the result successful; the reply property stays null
			// until then.
			m_StopLicenseSessionReply = StopLicenseSessionReply;
			ChangeTo (true);
		}


		public override string ToString()
		{
			return Successful ?
						m_StopLicenseSessionReply.ToString() :
						"Unsuccessful";
		}
	}
}
