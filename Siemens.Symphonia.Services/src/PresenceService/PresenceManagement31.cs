/*
 * Client side of the presence web service. The constructor sets up one Presence_Service proxy,
 * Start looks up the service endpoint, and each operation then goes through Call. Call points the
 * proxy at the current ServiceInfo, attaches the authentication statement as a SOAP header and
 * runs the request lambda. It repeats the request while CheckServiceInfo leaves the failure not
 * done. When no result comes back, Call builds one of the caller's result type and copies the
 * failure into it. TWE and TWL trace entry and exit only while tracing is active.
 */
using System;
using System.Collections.Generic;
using Siemens.Diagnostics;
using Siemens.Runtime;
using Siemens.Symphonia.Services.PresenceWebService31;

namespace Siemens.Symphonia.Services.PresenceService
{
    /// <summary>
    /// Presence (3.1) of the own user and of the users watched: sets the own status, reads the
    /// statuses of presentities and subscribes to them, through the presence web service.
    /// </summary>
    public partial class PresenceManagement31 : Service, IPresenceManagement31
    {
        /// <summary>
        /// One proxy is shared by all calls of this instance, and Call rewrites its Url, Proxy and
        /// header before each request, so those always reflect the latest call.
        /// </summary>
        private Presence_Service m_PresenceService;
        private string m_sServiceName;

        public PresenceManagement31()
        {
            m_PresenceService = new Presence_Service();
            // The request timeout is read from the registry, with 15000 passed as the default, and
            // is handed to the proxy unchanged.
            m_PresenceService.Timeout = Registry.ReadInt32(Registry.RegistryRoots.HKLM, "SOFTWARE\\Elmerio\\PridaLor", "SoapRequestTimeout", 15000, false);
            m_PresenceService.UserAgent = Service.UserAgent;
            // The name is taken from the proxy's configured default Url before Call overwrites
            // Url, and Start passes it to Init1.
            m_sServiceName = GetServiceNameFromUrl(m_PresenceService.Url);
        }

        public ServiceResultArgs Start(string sServer, int iPort, string sUser, string sPassword, bool bUseHttps, bool bUseStandardProxy, bool bUseSingleSignOn)
        {
            ServiceResultArgs ret = Init1(sServer, iPort, sUser, sPassword, bUseHttps, bUseStandardProxy, bUseSingleSignOn, m_sServiceName, "");
            // When Init1 leaves no ServiceInfo, the result gets the same "no service found" texts
            // Call uses, whatever Init1 returned.
            if (ServiceInfo == null)
            {
                ret.ChangeTo("no service found", "reconnect is started");
            }
            return ret;
        }

        /// <summary>
        /// The status the server sends as a number, as a UserStatus; Unknown for a number it does
        /// not name.
        /// </summary>
        public static UserStatus GetUserStatus(int iUserStatus)
        {
            // Enum.IsDefined checks the int against the enum's members, so any value without a
            // member maps to Unknown rather than to an unnamed enum value.
            return Enum.IsDefined(typeof(UserStatus), iUserStatus) ? (UserStatus)iUserStatus : UserStatus.Unknown;
        }

        public static MediaStatus GetMediaStatus(int iMediaStatus)
        {
            // Same mapping for media status: an int with no member gives MediaStatus.Unknown.
            return Enum.IsDefined(typeof(MediaStatus), iMediaStatus) ? (MediaStatus)iMediaStatus : MediaStatus.Unknown;
        }

        public static InstantMessagingStatus GetInstantMessagingStatus(int iMediaStatus)
        {
            return Enum.IsDefined(typeof(InstantMessagingStatus), iMediaStatus) ? (InstantMessagingStatus)iMediaStatus : InstantMessagingStatus.Unknown;
        }

        /// <summary>
        /// The statuses a user can choose: those of the OSC range but Unknown.
        /// </summary>
        public string[] GetAvailablePresenceStates()
        {
            var states = new List<string>();
            foreach (UserStatus status in Enum.GetValues(typeof(UserStatus)))
            {
                // ToString gives one name per value, so two names sharing a value produce the same
                // string, and the Contains check keeps it once. Enum.GetValues lists values in
                // numeric order, so the array follows that order.
                if (status.ToString().StartsWith("osc_") && status != UserStatus.osc_Unknown && !states.Contains(status.ToString()))
                    states.Add(status.ToString());
            }
            return states.ToArray();
        }

        public ServiceResultArgs SetUserPresenceStatus(string sPresentity, UserStatus eUserStatus)
        {
            TWE("SetUserPresenceStatus", "Presentity = '" + sPresentity + "' - UserStatus = " + eUserStatus);
            return Call("SetUserPresenceStatus", () =>
            {
                var request = new SetUserPresenceStatusRequest();
                request.presentity = sPresentity;
                // The status goes to the server as its int value.
                request.userStatus = (int)eUserStatus;
                m_PresenceService.setUserPresenceStatus(request);
                return new ServiceResultArgs(true);
            });
        }

        public UserPresenceStatusResultArgs31 GetUserPresenceStatus(string sSubscriber, string[] asPresentities)
        {
            TWE("GetUserPresenceStatus", "Subscriber = '" + sSubscriber + "'");
            return Call("GetUserPresenceStatus", () =>
            {
                var request = new GetUserPresenceStatusRequest();
                request.subscriber = sSubscriber;
                request.presentities = asPresentities;
                return new UserPresenceStatusResultArgs31(m_PresenceService.getUserPresenceStatus(request));
            });
        }

        /// <summary>
        /// The full presence of each presentity as the subscriber may see it; null when the
        /// service can't be reached.
        /// </summary>
        public PresenceStatus[] GetPresenceStatus(string[] asPresentities, string sSubscriber)
        {
            TWE("GetPresenceStatus", "Subscriber = '" + sSubscriber + "'");
            // This stays null unless the lambda runs to the end, since the lambda is its only
            // writer; Call's own result is discarded.
            PresenceStatus[] result = null;
            Call("GetPresenceStatus", () =>
            {
                var request = new GetPresenceStatusRequest();
                request.subscriber = sSubscriber;
                request.presentities = asPresentities;
                result = m_PresenceService.getPresenceStatus(request);
                return new ServiceResultArgs(true);
            });
            return result;
        }

        public ServiceResultArgs Subscribe(string sPresentity, string sSubscriber)
        {
            TWE("Subscribe", "Presentity = '" + sPresentity + "' - Subscriber = '" + sSubscriber + "'");
            return Call("Subscribe", () =>
            {
                var request = new SubscribeRequest();
                request.presentity = sPresentity;
                request.subscriber = sSubscriber;
                m_PresenceService.subscribe(request);
                return new ServiceResultArgs(true);
            });
        }

        public SubscribeListResultArgs SubscribeList(string[] asPresentities, string sSubscriber)
        {
            TWE("SubscribeList", "Subscriber = '" + sSubscriber + "'");
            return Call("SubscribeList", () =>
            {
                var request = new SubscribeListRequest();
                request.presentities = asPresentities;
                request.subscriber = sSubscriber;
                return new SubscribeListResultArgs(m_PresenceService.subscribeList(request));
            });
        }

        public ServiceResultArgs Unsubscribe(string sPresentity, string sSubscriber)
        {
            TWE("Unsubscribe", "Presentity = '" + sPresentity + "' - Subscriber = '" + sSubscriber + "'");
            return Call("Unsubscribe", () =>
            {
                var request = new UnsubscribeRequest();
                request.presentity = sPresentity;
                request.subscriber = sSubscriber;
                m_PresenceService.unsubscribe(request);
                return new ServiceResultArgs(true);
            });
        }

        public GetDeploymentModeResultArgs GetDeploymentMode()
        {
            TWE("GetDeploymentMode", null);
            return Call("GetDeploymentMode", () =>
            {
                var result = new GetDeploymentModeResultArgs();
                // The server's int is cast to DeploymentMode without a range check.
                result.SetDeploymentMode((DeploymentMode)m_PresenceService.getDeploymentMode(new GetDeploymentModeRequest()).deploymentMode);
                return result;
            });
        }

        /// <summary>
        /// One call to the service with the current endpoint and statement. A failure picks
        /// another endpoint or renews the statement (CheckServiceInfo), and the call is repeated
        /// until that is done; the failure then comes back in a result of the caller's type.
        /// </summary>
        private T Call<T>(string sName, Func<T> call) where T : ServiceResultArgs
        {
            T result = null;
            // The object starts as successful and is handed to CheckServiceInfo on each exception;
            // the loop ends once its Done turns true.
            ServiceResultArgs failure = new ServiceResultArgs(true);
            do
            {
                // A missing ServiceInfo is looked up again on each round. If none is found, the
                // loop ends at once with the failure texts, without sending a request.
                if (ServiceInfo == null && !GetServiceToUse(null).Successful)
                {
                    failure.ChangeTo("no service found", "reconnect is started");
                    break;
                }
                try
                {
                    // Url and Proxy are set from ServiceInfo on every try, so an endpoint changed
                    // by CheckServiceInfo takes effect on the next round.
                    m_PresenceService.Url = ServiceInfo.URI;
                    m_PresenceService.Proxy = ServiceInfo.Proxy;
                    // With an empty statement no header is set here, and any header assigned by an
                    // earlier call stays on the proxy.
                    if (!string.IsNullOrEmpty(AuthenticationStatement))
                    {
                        var header = new SoapHeaderAuthentication();
                        header.Key = "AUTHN_STATEMENT";
                        header.Value = AuthenticationStatement;
                        m_PresenceService.SoapHeaderAuthenticationValue = header;
                    }
                    result = call();
                    // A returned result leaves the loop directly, skipping the Done check.
                    break;
                }
                catch (Exception ex)
                {
                    // Any exception ends up here, including one thrown by the lambda's own code
                    // such as a cast.
                    CheckServiceInfo(ex, failure);
                }
            }
            while (failure.Done == false);

            if (result == null)
            {
                // The caller's result type carries the failure, made unsuccessful by its (bool) or
                // parameterless constructor.
                var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic;
                // For example, for ServiceResultArgs, which has a (bool) constructor as the
                // lambdas show, this creates the equivalent of new ServiceResultArgs(false). A
                // type with neither constructor makes CreateInstance throw.
                bool flag = typeof(T).GetConstructor(flags, null, new[] { typeof(bool) }, null) != null;
                result = (T)Activator.CreateInstance(typeof(T), flags, null, flag ? new object[] { false } : new object[0], null);
                // A recorded exception takes precedence over the texts; with neither, "failed" and
                // an empty solution text are used.
                if (failure.Exception != null)
                    ((ServiceResultArgs)result).ChangeTo(failure.Exception);
                else
                    ((ServiceResultArgs)result).ChangeTo(failure.ProblemText ?? "failed", failure.SolutionText ?? "");
            }
            // Every exit is traced, whether successful or not, using the result's string form.
            TWL(sName, result);
            return result;
        }

        private void TWE(string sName, object oParameters)
        {
            // Writes only while tracing is active; callers still build the parameter string
            // beforehand.
            if (Trace.Active)
                Trace.WriteLine("-> PresenceManagement31." + sName + " " + oParameters, "SYTEL");
        }

        private void TWL(string sName, object oReturn)
        {
            if (Trace.Active)
                Trace.WriteLine("<- PresenceManagement31." + sName + " " + oReturn, "SYTEL");
        }
    }
}
