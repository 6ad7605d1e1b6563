/*
 * Wraps the generated user SOAP client so each operation builds its request DTO inside a lambda
 * and runs it through Call, which points the client at the current endpoint, adds the
 * authentication header, and retries while the base class's CheckServiceInfo allows. Failures are
 * not thrown to callers; they come back as a result object of the operation's own type, built by
 * reflection. The constructor configures the client once, and Start uses the service name taken
 * from the client's default URL. ServiceInfo and AuthenticationStatement come from the Service
 * base class and are read on every attempt.
 */
using System;
using Siemens.Diagnostics;
using Siemens.Runtime;
using Siemens.Symphonia.Services.UserWebService;

namespace Siemens.Symphonia.Services.UserService
{
    /// <summary>
    /// The devices of a user (own, associated and named device lists), the preferred target and
    /// device, and the user's external (ANI) identifiers, through the user web service.
    /// </summary>
    public class UserServiceManagement : Service, IUserServiceManagement
    {
        /// <summary>
        /// One client serves every call; Call overwrites its Url, Proxy and authentication header
        /// before each attempt, so these always hold the values of the latest attempt.
        /// </summary>
        private UserService_Service m_UserService;
        /// <summary>
        /// Taken from the client's default URL in the constructor and handed to Init1 by Start.
        /// </summary>
        private string m_sServiceName;

        /// <summary>
        /// Raised with this object as sender and the client's own event args when a
        /// GetExternalIdentifiersAsync request finishes.
        /// </summary>
        public event getExternalIdentifiersCompletedEventHandler GetExternalIdentifiersCompleted;

        public UserServiceManagement()
        {
            m_UserService = new UserService_Service();
            // The SoapRequestTimeout registry value sets the client timeout, with 15000 passed as
            // the default; the client's Timeout is in milliseconds, so that default is 15 seconds.
            m_UserService.Timeout = Registry.ReadInt32(Registry.RegistryRoots.HKLM, "SOFTWARE\\Elmerio\\PridaLor", "SoapRequestTimeout", 15000, false);
            m_UserService.UserAgent = Service.UserAgent;
            // Re-raises the client's completion with this object as sender; the null check skips
            // it when nobody has subscribed.
            m_UserService.getExternalIdentifiersCompleted += (sender, e) =>
            {
                if (GetExternalIdentifiersCompleted != null)
                    GetExternalIdentifiersCompleted(this, e);
            };
            m_sServiceName = GetServiceNameFromUrl(m_UserService.Url);
        }

        public ServiceResultArgs Start(string sServer, int iPort, string sUser, string sPassword, bool bUseHttps, bool bUseStandardProxy, bool bUseSingleSignOn)
        {
            // The stored service name and an empty final argument go to the base Init1, whose
            // result is returned unchanged unless no endpoint was found.
            ServiceResultArgs ret = Init1(sServer, iPort, sUser, sPassword, bUseHttps, bUseStandardProxy, bUseSingleSignOn, m_sServiceName, "");
            // When Init1 leaves ServiceInfo null, the result is changed to report that no service
            // was found and that a reconnect is started, whatever Init1 returned.
            if (ServiceInfo == null)
            {
                ret.ChangeTo("no service found", "reconnect is started");
            }
            return ret;
        }

        public DeviceListDtoResultArgs GetDeviceList(UserIdentityDTO userId)
        {
            // The request is built inside the lambda so Call can run it again after switching
            // endpoint; the reply's deviceList is wrapped in the result.
            return Call("GetDeviceList", () =>
            {
                var request = new GetDeviceListRequest();
                request.userId = userId;
                return new DeviceListDtoResultArgs(m_UserService.getDeviceList(request).deviceList);
            });
        }

        public ServiceResultArgs SetPreferredDevice(DeviceDTO dtoDevice, UserIdentityDTO dtoUser)
        {
            return Call("SetPreferredDevice", () =>
            {
                var request = new SetPreferredDeviceRequest();
                request.userId = dtoUser;
                request.device = dtoDevice;
                m_UserService.setPreferredDevice(request);
                return new ServiceResultArgs(true);
            });
        }

        public ServiceResultArgs SetPreferredTarget(UserIdentityDTO dtoUser, TargetDTO dtoTarget)
        {
            return Call("SetPreferredTarget", () =>
            {
                var request = new SetPreferredTargetRequest();
                request.userId = dtoUser;
                request.target = dtoTarget;
                m_UserService.setPreferredTarget(request);
                return new ServiceResultArgs(true);
            });
        }

        /// <summary>
        /// The plain interface variant sends outgoing = false, exactly like the incoming-call
        /// variant.
        /// </summary>
        public ServiceResultArgs SetPreferredTargetAndDevice(UserIdentityDTO dtoUser, TargetDTO dtoTarget, DeviceDTO dtoDevice)
        {
            return SetPreferredTargetAndDevice(dtoUser, dtoTarget, dtoDevice, false);
        }

        /// <summary>
        /// The target and device that incoming calls reach: the preferred ones.
        /// </summary>
        public ServiceResultArgs SetPreferredTargetAndDeviceForIncomingCall(UserIdentityDTO dtoUser, TargetDTO dtoTarget, DeviceDTO dtoDevice)
        {
            return SetPreferredTargetAndDevice(dtoUser, dtoTarget, dtoDevice, false);
        }

        /// <summary>
        /// The target and device that outgoing calls are made from.
        /// </summary>
        public ServiceResultArgs SetPreferredTargetAndDeviceForOutgoingCall(UserIdentityDTO dtoUser, TargetDTO dtoTarget, DeviceDTO dtoDevice)
        {
            return SetPreferredTargetAndDevice(dtoUser, dtoTarget, dtoDevice, true);
        }

        /// <summary>
        /// All three public variants end here and share one trace name; only bOutgoing tells
        /// incoming and outgoing apart on the wire.
        /// </summary>
        private ServiceResultArgs SetPreferredTargetAndDevice(UserIdentityDTO dtoUser, TargetDTO dtoTarget, DeviceDTO dtoDevice, bool bOutgoing)
        {
            return Call("SetPreferredTargetAndDevice", () =>
            {
                var request = new SetPreferredTargetAndDeviceRequest();
                request.userId = dtoUser;
                request.target = dtoTarget;
                request.device = dtoDevice;
                request.outgoing = bOutgoing;
                m_UserService.setPreferredTargetAndDevice(request);
                return new ServiceResultArgs(true);
            });
        }

        public DeviceDtoResultArgs CreateAssociatedDevice(DeviceDTO associatedDevice, UserIdentityDTO userId)
        {
            return Call("CreateAssociatedDevice", () =>
            {
                var request = new CreateAssociatedDeviceRequest();
                request.userId = userId;
                request.device = associatedDevice;
                return new DeviceDtoResultArgs(m_UserService.createAssociatedDevice(request).device);
            });
        }

        /// <summary>
        /// The interface version returns void, so this explicit implementation forwards to the
        /// public overload and discards its result.
        /// </summary>
        void IUserServiceManagement.DeleteAssociatedDevice(DeviceDTO associatedDevice, UserIdentityDTO userId)
        {
            DeleteAssociatedDevice(associatedDevice, userId);
        }

        public ServiceResultArgs DeleteAssociatedDevice(DeviceDTO associatedDevice, UserIdentityDTO userId)
        {
            return Call("DeleteAssociatedDevice", () =>
            {
                var request = new DeleteAssociatedDeviceRequest();
                request.userId = userId;
                request.device = associatedDevice;
                m_UserService.deleteAssociatedDevice(request);
                return new ServiceResultArgs(true);
            });
        }

        public ServiceResultArgs UpdateDevice(DeviceDTO updatedDevice, UserIdentityDTO userId)
        {
            return Call("UpdateDevice", () =>
            {
                var request = new UpdateDeviceRequest();
                request.userId = userId;
                request.device = updatedDevice;
                m_UserService.updateDevice(request);
                return new ServiceResultArgs(true);
            });
        }

        public ServiceResultArgs CreateOrUpdateNamedDeviceList(UserIdentityDTO userId, NamedDeviceListDTO namedDeviceList)
        {
            return Call("CreateOrUpdateNamedDeviceList", () =>
            {
                var request = new CreateOrUpdateNamedDeviceListRequest();
                request.userId = userId;
                request.namedDeviceList = namedDeviceList;
                m_UserService.createOrUpdateNamedDeviceList(request);
                return new ServiceResultArgs(true);
            });
        }

        public ServiceResultArgs DeleteNamedDeviceList(UserIdentityDTO userId, string namedDeviceListId)
        {
            return Call("DeleteNamedDeviceList", () =>
            {
                var request = new DeleteNamedDeviceListRequest();
                request.userId = userId;
                request.namedDeviceListId = namedDeviceListId;
                m_UserService.deleteNamedDeviceList(request);
                return new ServiceResultArgs(true);
            });
        }

        /// <summary>
        /// Registers the number (e.g. a mobile) that identifies the user when calling in.
        /// </summary>
        public ExternalIdentifierDtoResultArgs AddANIIdentifier(string sIdentifier, UserIdentityDTO userId)
        {
            return Call("AddANIIdentifier", () =>
            {
                var request = new AddANIIdentifierRequest();
                request.userId = userId;
                request.aniIdentifier = sIdentifier;
                // The externalIdentifier from the reply is returned inside an
                // ExternalIdentifierDtoResultArgs.
                return new ExternalIdentifierDtoResultArgs(m_UserService.addANIIdentifier(request).externalIdentifier);
            });
        }

        public ServiceResultArgs DeleteANIIdentifier(ExternalIdentifierDTO identifier, UserIdentityDTO userId)
        {
            return Call("DeleteANIIdentifier", () =>
            {
                var request = new DeleteANIIdentifierRequest();
                request.userId = userId;
                request.externalIdentifier = identifier;
                m_UserService.deleteANIIdentifier(request);
                return new ServiceResultArgs(true);
            });
        }

        /// <summary>
        /// Asks for the user's external identifiers; they arrive with GetExternalIdentifiersCompleted.
        /// </summary>
        public ServiceResultArgs GetExternalIdentifiersAsync(UserIdentityDTO userId)
        {
            return Call("GetExternalIdentifiersAsync", () =>
            {
                var request = new GetExternalIdentifiersRequest();
                request.userId = userId;
                // Call only guards sending the request, so a true result means it was started; the
                // actual identifiers or a service error arrive later through
                // GetExternalIdentifiersCompleted. A new Guid per request is the userState, since
                // the asynchronous client requires a distinct state object for each outstanding
                // operation.
                m_UserService.getExternalIdentifiersAsync(request, Guid.NewGuid());
                return new ServiceResultArgs(true);
            });
        }

        /// <summary>
        /// One call to the service with the current endpoint and statement. A failure picks
        /// another endpoint or renews the statement (CheckServiceInfo), and the call is repeated
        /// until that is done; the failure then comes back in a result of the caller's type.
        /// </summary>
        private T Call<T>(string sName, Func<T> call) where T : ServiceResultArgs
        {
            if (Trace.Active) Trace.WriteLine("-> UserServiceManagement." + sName, "SYTEL");
            T result = null;
            // Starts as a success-marked args that collects the problem of failed attempts; it is
            // handed to CheckServiceInfo, and the loop repeats only while its Done flag stays
            // false.
            ServiceResultArgs failure = new ServiceResultArgs(true);
            do
            {
                // With no current endpoint one lookup is tried; if it fails the loop stops with a
                // no-service failure and the operation is never sent.
                if (ServiceInfo == null && !GetServiceToUse(null).Successful)
                {
                    failure.ChangeTo("no service found", "reconnect is started");
                    break;
                }
                try
                {
                    // Url and Proxy are reapplied on every attempt so a retry uses whatever
                    // endpoint CheckServiceInfo chose after the previous failure.
                    m_UserService.Url = ServiceInfo.URI;
                    m_UserService.Proxy = ServiceInfo.Proxy;
                    // With no authentication statement no header is assigned, so a header set by
                    // an earlier call stays on the client.
                    if (!string.IsNullOrEmpty(AuthenticationStatement))
                    {
                        var header = new SoapHeaderAuthentication();
                        header.Key = "AUTHN_STATEMENT";
                        header.Value = AuthenticationStatement;
                        m_UserService.SoapHeaderAuthenticationValue = header;
                    }
                    // The break follows the call, so an exception skips it and leaves result null
                    // for the fallback below.
                    result = call();
                    break;
                }
                catch (Exception ex)
                {
                    // Every exception from the request, including a failed cast or missing reply
                    // field inside the lambda, goes to CheckServiceInfo along with the failure
                    // args.
                    CheckServiceInfo(ex, failure);
                }
            }
            while (failure.Done == false);

            // Reached with null only when no attempt returned a result, either because no endpoint
            // was found or because the retries stopped.
            if (result == null)
            {
                // T is created through a constructor taking a single bool, here false, so every
                // type used with Call needs one; a failed GetDeviceList, for example, yields new
                // DeviceListDtoResultArgs(false).
                result = (T)Activator.CreateInstance(typeof(T), new object[] { false });
                // A recorded exception wins; otherwise the problem text falls back to "failed" and
                // the solution text to an empty string.
                if (failure.Exception != null)
                    result.ChangeTo(failure.Exception);
                else
                    result.ChangeTo(failure.ProblemText ?? "failed", failure.SolutionText ?? "");
            }
            // The exit trace appends the result's string form, so success and failure both show in
            // the log under the same operation name.
            if (Trace.Active) Trace.WriteLine("<- UserServiceManagement." + sName + " " + result, "SYTEL");
            return result;
        }
    }
}
