using System;
using System.Collections.Generic;
using Siemens.Symphonia.Services.AppShareService;

namespace Siemens.OptiClient.SharedServices.AppShareService
{
    /// <summary>
    /// Application sharing through the server's web conferencing: a new session is an ad hoc
    /// conference with a web part; the sharer gets its master link. It logs on to the
    /// conferencing service with the provider's connection when it is first used.
    /// </summary>
    public class AppShareService : IAppShareService
    {
        private static readonly AppShareService s_instance = new AppShareService();

        private readonly object m_locker = new object();
        private readonly List<AppShareSession> m_sessions = new List<AppShareSession>();
        private SharedServicesParameters m_param;
        private SymphoniaWrapper m_symphonia;
        private bool m_bEnabled;

        public static AppShareService Instance
        {
            get { return s_instance; }
        }

        /// <summary>
        /// Takes the connection the sessions are made with; bEnabled false turns sharing off.
        /// </summary>
        public void Init(SharedServicesParameters param, bool bEnabled)
        {
            lock (m_locker)
            {
                m_param = param;
                m_bEnabled = bEnabled;
                m_symphonia = null;
            }
        }

        /// <summary>
        /// Whether a session can be made: logged on, with a web connector.
        /// </summary>
        public bool Available
        {
            get { return Logon() != null; }
        }

        /// <summary>
        /// Makes a session for the participants; its master link, or null when it failed.
        /// </summary>
        public string NewSession(string[] participants, string sSubject)
        {
            SymphoniaWrapper symphonia = Logon();
            if (symphonia == null)
                return null;
            AppShareSession session = new AppShareSession(symphonia);
            if (session.Create() != ErrorState.Clean)
                return null;
            lock (m_locker)
                m_sessions.Add(session);
            return session.MasterLink;
        }

        private SymphoniaWrapper Logon()
        {
            lock (m_locker)
            {
                if (!m_bEnabled || m_param == null)
                    return null;
                if (m_symphonia == null)
                {
                    SymphoniaWrapper symphonia = new SymphoniaWrapper(m_param);
                    if (symphonia.Login() != ErrorState.Clean || symphonia.InitWebConnectors() != ErrorState.Clean)
                        return null;
                    m_symphonia = symphonia;
                }
                return m_symphonia;
            }
        }
    }
}
