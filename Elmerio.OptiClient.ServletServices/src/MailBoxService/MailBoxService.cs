namespace Elmerio.OptiClient.ServletServices.MailBoxService
{
    using System;
    using System.Collections.Generic;
    using Siemens.Communication;
    using Siemens.Runtime;
    using Siemens.OptiClient.Base;
    using Siemens.OptiClient.Plugins;
    using Siemens.OptiClient.Runtime;
    using Siemens.OptiClient.Windows;
    using Siemens.OptiClient.MailboxService;
    using Siemens.Diagnostics;
    using System.Threading;
    using System.Data;
    using Elmerio.OptiClient.ServletServices.ServletConnector;
    using Siemens.OptiClient.Common.ComponentInfo;
    using global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto;
    using global::ServletConnector.net.pridalor.clientapi.ServletConnector;
    using global::ServletConnector.Exceptions;
    using Siemens.Symphonia.Services.MailBoxService;
    using Siemens.Symphonia.Services.UserWebService;
    using System.Linq;
    using Siemens.Runtime.Threading;

    /// <summary>
    /// Tracks the unread voicemail count. Raises VoiceMailReceived with the local time of the
    /// newest unread voicemail when the count rises.
    /// </summary>
    internal class MailBoxService : MailboxService, IMailBoxService
    {
        #region Language-dependent constant strings

        private static readonly string l_sConnectedText = Lng.GetString("MailboxService", "Connected.Text", "Mailbox service is connected.");
        private static readonly string l_sDisconnectedText = Lng.GetString("MailboxService", "Disconnected.Text", "Mailbox service is not connected.");
        private static readonly string l_sDisconnectSolutionText = Lng.GetString("MailboxService", "DisconnectSolutionText.Text", "Reconnect for this service is started");
        private static readonly string l_sConnectionProblemText = Lng.GetString("MailboxService", "ConnectionProblemText.Text", "MailboxService service has lost the connection to the PridaLor server.");

        #endregion

        #region Private members

        private Siemens.OptiClient.Common.ComponentInfo.InfoItem m_infoitem = new InfoItem("MailboxService", ComponentStates.Undefined, "", "");
        private ServletServicesProvider m_provider;
        private UserIdentityDTO m_userIdentityDto;
        private Siemens.OptiClient.Base.UserProfiles.IUserProfiles _userProfiles = null;
        internal Siemens.OptiClient.Base.UserProfiles.IUserProfiles userProfiles
        {
            get
            {
                // Looked up lazily. While the service is not registered the field stays null, and
                // every access asks the plugin manager again.
                if (_userProfiles == null)
                {
                    _userProfiles = (Siemens.OptiClient.Base.UserProfiles.IUserProfiles)PluginManager.GetService(typeof(Siemens.OptiClient.Base.UserProfiles.IUserProfiles));
                }
                return _userProfiles;
            }
        }

        private Provider.Trace Trace = new Elmerio.OptiClient.ServletServices.Provider.Trace("SEMBS");

        private ServletConnectorService m_servletConnectorService = null;
        private Siemens.Runtime.Threading.StartDelegateThread m_StartDelegateThread;
        /// <summary>
        /// Last unread count seen. A notice is raised only when a reported count is higher than
        /// this.
        /// </summary>
        private int m_nrUnreadMails = 0;

        #endregion


        public MailBoxService(ServletServicesProvider provider, ServletConnectorService servletConnectorService)
            : base(provider, "MailboxService", null)
        {
            Trace.TWE("Constructor - MailboxService", "ServletServiceProvider = '" + provider.ToString() + "'");

            m_servletConnectorService = servletConnectorService;

            m_provider = provider;

            // Start subscribes and may call the server, so it runs on its own thread and the
            // constructor does not wait for it.
            Thread newThread = new Thread(Start);
            newThread.Start();

            Trace.TWL("Constructor - MailboxService", true);
        }

        private IVoicemailConnector VoicemailConnector
        {
            get
            {
                if (m_servletConnectorService != null)
                {
                    return m_servletConnectorService.VoicemailConnector;
                }

                return null;
            }
        }

        private void Start()
        {
            try
            {
                Trace.TWE("MailBoxService Start");

                if (m_servletConnectorService != null)
                {
                    m_servletConnectorService.VoiceMailNew += new EventHandler<VoiceMailEventArgs>(m_servletConnectorService_VoiceMailNew);
                    m_servletConnectorService.VoiceMailChanged += new EventHandler<VoiceMailEventArgs>(m_servletConnectorService_VoiceMailChanged);

                    m_servletConnectorService.Connected += new EventHandler(ServletConnectorService_Connected);

                    // If the connection already exists, no Connected event will fire for it, so
                    // fetch once now. The result is discarded.
                    if (m_servletConnectorService.IsConnected)
                        GetVoicemails(0);
                }
            }
            catch (ThreadAbortException)
            {
                Trace.TW("MailBoxService, Start: Thread Abort");
            }
            catch (Exception e)
            {
                Failure.DoException(e);
            }
            finally
            {
                SystemInfo3.LogMemoryUsage("MailBoxService started");
                Trace.TWL("MailBoxService Start");
            }
        }

        private void m_servletConnectorService_VoiceMailChanged(object sender, VoiceMailEventArgs e)
        {
            Trace.TWE("m_servletConnectorService_VoiceMailChanged", (string)null);

            // A change only triggers a refetch. No notice is raised and the unread count is not
            // touched.
            GetVoicemails(0);

            Trace.TWL("m_servletConnectorService_VoiceMailChanged", (string)null);
        }

        private void m_servletConnectorService_VoiceMailNew(object sender, VoiceMailEventArgs e)
        {
            Trace.TWE("m_servletConnectorService_VoiceMailNew", (string)null);

            if (e.VoicemailEvent != null && e.VoicemailEvent.UnreadMails != null)
            {
                ProcesVoicemails(e.VoicemailEvent.UnreadMails.NrUnreadMails);
            }

            Trace.TWL("m_servletConnectorService_VoiceMailNew", (string)null);
        }

        private void ProcesVoicemails(int nrUnreadMails)
        {
            if (Trace.Active) Trace.TW("ProcesVoicemails: new unreadMails: {0}, current unreadMails: {1}", nrUnreadMails, m_nrUnreadMails);

            try
            {
                // A notice needs a rising count, the voicemail permission and a mailbox. Otherwise
                // the count is still stored, so 3 then 1 then 2 raises a notice at 2.
                if ((nrUnreadMails > m_nrUnreadMails) && IsVoiceMailAllowed() && UserHasVoicemail())
                {
                    // Stored before fetching, so if both fetches fail the same count will not
                    // trigger again.
                    m_nrUnreadMails = nrUnreadMails;

                    Voicemail[] VoicemailList = GetVoicemails(0);
                    if (VoicemailList == null)
                    {
                        // One retry, since a null result means the connector was missing or the
                        // call threw.
                        VoicemailList = GetVoicemails(0);
                    }

                    if (VoicemailList != null && VoicemailList.Length > 0)
                    {
                        List <Voicemail> lVoicemailNonread = VoicemailList.ToList();
                        // Timestamps are milliseconds since 1970-01-01 UTC. 90000 becomes
                        // 1970-01-01 00:01:30 UTC, then local time. If no entry is unread, the
                        // default DateTime (0001-01-01) is sent.
                        long l_DateTimeInMS = 0;
                        DateTime dateTimeOfLastVoiceMail = new DateTime();
                        foreach (Voicemail voicemail in lVoicemailNonread)
                        {
                            if (voicemail.Read == false && voicemail.Timestamp > l_DateTimeInMS)
                            {// find out the latest date
                                l_DateTimeInMS = voicemail.Timestamp;
                                DateTime date1 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                                dateTimeOfLastVoiceMail = date1.AddMilliseconds(l_DateTimeInMS).ToLocalTime();
                                Trace.TW("New Missed VoiceMail - DateTimeOfLastVoiceMail: " + dateTimeOfLastVoiceMail.ToString());
                            }
                        }

                        VoiceMailReceivedEventArgs e = new VoiceMailReceivedEventArgs(dateTimeOfLastVoiceMail);
                        OnVoiceMailReceived(e);
                    }
                }
                else
                {
                    m_nrUnreadMails = nrUnreadMails;
                }
            }
            catch (IxdefenServletConnectorException e1)
            {
                if (Trace.Active) Trace.DoException(e1);
            }
            catch (Exception e)
            {
                if (Trace.Active) Trace.DoException(e);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("ProcesVoicemails");
            }
        }

        /// <summary>
        /// Gets all mails modified after modifiedSince from the server
        /// </summary>
        /// <param name="modifiedSince">latest timestamp</param>
        /// <returns>List containing Voicemails, or null on failure</returns>

        internal Voicemail[] GetVoicemails(long modifiedSince)
        {
            if (Trace.Active) Trace.TWE("GetVoicemails", "modifiedSince: {0}", modifiedSince);
            try
            {
                if (VoicemailConnector != null)
                {
                    return VoicemailConnector.GetVoicemails(modifiedSince);
                }
                if (Trace.Active) Trace.TW("GetVoicemails: VoicemailConnector IS NULL.");
            }
            catch (IxdefenServletConnectorException ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            catch (Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("VoicemailConnector");
            }
            return null;
        }

        private void ServletConnectorService_Connected(object sender, EventArgs e)
        {
            GetVoicemails(0);
        }

        /// <summary>
        /// Performs a full server fetch each call. "Connected" here means that fetch returned a
        /// list.
        /// </summary>
        public bool IsVoiceMailConnectorConnected()
        {
            if (GetVoicemails(0) != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        //VoiceMailbox plugin feature
        private bool IsVoiceMailAllowed()
        {
            if (userProfiles != null)
                if (userProfiles.FindUserProfile("PERM-VOICEMAIL-XPRESSIONS"))
                    return true;

            return false;
        }
        private bool UserHasVoicemail()
        {
            // False when user profiles are unavailable.
            if (userProfiles != null)
                if (userProfiles.UserHasVoicemail())
                    return true;

            return false;
        }
    }

}
