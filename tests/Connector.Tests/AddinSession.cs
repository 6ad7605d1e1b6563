/*
 * Runs the conference add-in's connector calls inside an application domain made for one session.
 * Start creates the domain and hands back a proxy, so every later call runs there against that
 * domain's ResolveConnector.Instance and its own once-per-process choice. The methods take and
 * return only strings, numbers, arrays and the serializable LogonOutcome, so results are copied
 * back across the domain boundary. Callers pass the domain from Start to Stop when a session ends.
 */
using System;
using System.Linq;
using System.Threading;
using PridaLor.Connector;
using PridaLor.Connector.Dto;

namespace Connector.Tests
{
    /// <summary>
    /// Does what the conference add-in does through ResolveConnector, in an application domain of
    /// its own: ResolveConnector makes its choice once per process, so each session stands for one
    /// start of the add-in.
    /// </summary>
    public sealed class AddinSession : MarshalByRefObject
    {
        public static AddinSession Start(out AppDomain domain)
        {
            // The name is made unique with a GUID in "N" form (32 hex digits, no hyphens), and
            // ApplicationBase points at the test output folder so the new domain loads the same
            // assemblies.
            domain = AppDomain.CreateDomain("addin-" + Guid.NewGuid().ToString("N"), null,
                new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory });
            // The instance is built inside the new domain; since the class derives from
            // MarshalByRefObject, the caller gets a proxy and each call it makes executes in that
            // domain.
            return (AddinSession)domain.CreateInstanceAndUnwrap(typeof(AddinSession).Assembly.FullName, typeof(AddinSession).FullName);
        }

        public static void Stop(AppDomain domain)
        {
            try
            {
                // A failed unload is swallowed so that teardown does not throw; the domain then
                // stays loaded.
                AppDomain.Unload(domain);
            }
            catch (CannotUnloadAppDomainException)
            {
            }
        }

        private static IConnector Connector
        {
            // Read on every access, so each call uses the singleton of the domain this object
            // lives in.
            get { return ResolveConnector.Instance; }
        }

        public string ConnectorName
        {
            // Only the type's name crosses the boundary, and it shows which connector
            // ResolveConnector picked.
            get { return Connector.GetType().Name; }
        }

        /// <summary>The connection checker's first step: the pipe (a no-op on the servlet path).</summary>
        public bool ConnectPipe()
        {
            Connector.ConnectPipe();
            // Reports the availability after the attempt, not the outcome of the connect call
            // itself.
            return Connector.IsPipeAvailable;
        }

        public LogonOutcome ConnectServer(string server, int port, string userId, string password)
        {
            // UseHttps is false, so the logon goes over plain HTTP.
            var credentials = new LogonParameters { Server = server, Port = port, UserId = userId, Password = password, UseHttps = false };
            TestLogonResultArgs result = Connector.ConnectServer(credentials, false);
            // The result is copied into LogonOutcome, and any exception is reduced to its message,
            // so only serializable values go back to the caller.
            return new LogonOutcome
            {
                Successful = result.Successful,
                Done = result.Done,
                SymUserId = result.SymUserId,
                LoginType = result.LoginType,
                Error = result.Exception == null ? null : result.Exception.Message
            };
        }

        /// <summary>IsLogged as the add-in polls it, for at most the given time.</summary>
        public bool WaitLogged(int milliseconds)
        {
            // Polls every 100 ms: with 1000 ms there are at most 10 sleeps followed by a final
            // check; with 0 it checks once without sleeping.
            for (int waited = 0; !Connector.IsLogged && waited < milliseconds; waited += 100)
            {
                Thread.Sleep(100);
            }
            return Connector.IsLogged;
        }

        public string MySystemId()
        {
            return Connector.GetMySystemId();
        }

        /// <summary>A conference as the conference add-in builds one: moderated, one dial-out participant.</summary>
        public string CreateConference(string subject, string participantEmail)
        {
            var conference = new ConferenceDataDTO
            {
                subject = subject,
                isModerated = true,
                recurrenceInfo = new RecurrenceInformationDTO { calendarData = new byte[] { 1, 2, 3 } },
                voiceData = new VoiceDataDTO { hasNameRecording = true },
                users = new[]
                {
                    new ConferenceUserDTO
                    {
                        displayName = "Bob",
                        invitationAddress = participantEmail,
                        role = ConferencingConstants.USERROLE_PARTICIPANT,
                        voiceData = new VoiceUserDTO { calloutAddress = "+4989700123", isDialout = true }
                    }
                }
            };
            ConferenceDtoResultArgs created = Connector.CreateConferenceEx(conference);
            // Null both when the connector returns nothing and when the creation failed.
            return created != null && created.Successful ? created.Dto.conferenceId : null;
        }

        /// <summary>Subject and the participants' addresses, or null when not found.</summary>
        public string[] ReadConference(string conferenceId)
        {
            ConferenceDtoResultArgs read = Connector.GetConferenceEx(conferenceId);
            if (!read.Successful)
                return null;
            // The subject comes first, then one address per user in the DTO's order; one
            // participant gives two elements.
            return new[] { read.Dto.subject }.Concat(read.Dto.users.Select(u => u.invitationAddress)).ToArray();
        }

        public bool UpdateSubject(string conferenceId, string subject, string requesterId)
        {
            // The stored conference is read back and only its subject is changed, so every other
            // field goes to UpdateConference as the server returned it.
            ConferenceDataDTO conference = Connector.GetConferenceEx(conferenceId).Dto;
            conference.subject = subject;
            return Connector.UpdateConference(conference, requesterId).Successful;
        }

        public bool DeleteConference(string conferenceId)
        {
            return Connector.DeleteConferenceEx(conferenceId).Successful;
        }

        /// <summary>Outlook's changed calendar data for one occurrence; whether the update succeeded.</summary>
        public bool UpdateOccurrence(string conferenceId, string requesterId)
        {
            return Connector.UpdateOccurrence(conferenceId, new byte[] { 4, 5, 6 }, null, requesterId).Successful;
        }

        /// <summary>Whether the server (not the add-in's cache) still knows the conference.</summary>
        public bool IsActive(string conferenceId, string userId)
        {
            return Connector.GetActiveConference(conferenceId, userId) != null;
        }

        public int[] AvailablePresenceStates()
        {
            UserPresenceStatusResultArgs31 states = Connector.GetAvailablePresenceStates();
            // Null means the request failed, which keeps it apart from an empty list of states.
            return states.Successful ? states.PresenceUserStates.Select(s => s.userStatus).ToArray() : null;
        }

        public bool SetPresence(PresenceManagement31.UserStatus status)
        {
            return Connector.SetUserPresenceStatus(null, status).Successful;
        }

        public int ReadPresence(string userId)
        {
            // Asks about one user and takes the first entry of the answer.
            return Connector.GetUserPresenceStatus(userId, new[] { userId }).PresenceUserStates[0].userStatus;
        }

        public void Disconnect()
        {
            // Leaves the server before the pipe.
            Connector.DisconnectServer();
            Connector.DisconnectPipe(true);
        }

        public override object InitializeLifetimeService()
        {
            // A null lease gives the proxy an unlimited lifetime, so remoting never disconnects it
            // during a long test.
            return null;
        }
    }

    /// <summary>
    /// Serializable so a copy of the values, not a proxy, comes back from the session's domain.
    /// </summary>
    [Serializable]
    public sealed class LogonOutcome
    {
        public bool Successful;
        public bool Done;
        public string SymUserId;
        public string LoginType;
        public string Error;
    }
}
