/*
 * Keeps a connection to a remote address translation service alive and uses it to turn local phone
 * numbers into international form. The event broker's Connected event registers the status info
 * item and starts a background thread running StartServiceTask. Its Disconnected event removes the
 * item, stops the thread and clears IsConnected. StartServiceTask builds a new management object
 * for each attempt and retries with a randomized, growing delay while the provider's KeepConnected
 * is set; on success it hooks ConnectedChanged and sets IsConnected. The conversion methods read
 * the management object that this thread writes and call it only if it exists and reports
 * Connected.
 */
using Siemens.OptiClient.ConferenceService;
using Siemens.Runtime;
using Siemens.Symphonia.Services;
using Siemens.Runtime.Threading;
using System;
using System.Text;
using System.Threading;
using Siemens.OptiClient.Common.ComponentInfo;
using AddressTranslatorManagement = Siemens.Symphonia.Services.AddressTranslatorService.AddressTranslatorManagement;


namespace Siemens.OptiClient.SharedServices
{
    /// <summary>
    /// AddressTranslatorService class.
    /// </summary>
    public class AddressTranslatorService : Siemens.OptiClient.ConferenceService.AddressTranslatorService
    {
        /// <summary>
        /// Status texts put into the info item while the connection is down; being static readonly,
        /// each is looked up once for the type.
        /// </summary>
        private static readonly string l_sDisconnectText =
             Lng.GetString("AddressTranslatorService", "DisconnectText.Text", "AddressTranslatorService is not connected");
        private static readonly string l_sDisconnectSolutionText =
             Lng.GetString("AddressTranslatorService", "DisconnectSolutionText.Text", "Reconnect for this service is started");
        private static readonly string l_sConnectionProblemText =
             Lng.GetString("AddressTranslatorService", "ConnectionProblemText.Text", "AddressTranslatorService service has lost the connection to the PridaLor server.");

        /// <summary>
        /// Supplies the connection parameters, the KeepConnected flag that governs retrying, and
        /// the list the info item is registered in.
        /// </summary>
        private SharedServicesProvider m_provider = null;
        /// <summary>
        /// Replaced by a fresh instance on every connection attempt in StartServiceTask and null
        /// before the first one; the conversion methods treat null or not connected as
        /// disconnected.
        /// </summary>
        private AddressTranslatorManagement m_managementAddressTranslator = null;
        /// <summary>
        /// Runs StartServiceTask off the caller's thread; Start starts it and Stopp stops it.
        /// </summary>
        private StartDelegateThread m_StartDelegateThread = null;
        /// <summary>
        /// Starts as ok and is registered with the provider only between Start and Stopp; it
        /// switches to disabled while reconnecting or when an established connection drops.
        /// </summary>
        private InfoItem m_InfoItem = new InfoItem("AddressTranslatorService", ComponentStates.ok, "", "");

        #region constructors

        /// <summary>
        /// AddressTranslatorService constructor.
        /// </summary>
        /// <param name="provider">The PluginProvider.</param>
        /// <param name="eventBrokerService">EventBrokerService to register changes of the Connected property.</param>
        public AddressTranslatorService(SharedServicesProvider provider, EventBrokerService eventBrokerService)
                      : base(provider)
        {
            m_provider = provider;
            m_StartDelegateThread = new StartDelegateThread("AddressTranslatorServiceStartDelegateThread", ThreadPriority.BelowNormal, 100, new MethodDelegate(StartServiceTask), null);
            // Connect and disconnect of the event broker drive the whole lifecycle; no connection
            // is attempted before the first Connected event.
            eventBrokerService.Connected += new EventHandler(Provider_Connected);
            eventBrokerService.Disconnected += new EventHandler(Provider_Disconnected);
        }

        #endregion

        #region Service start/stopp

        private void Provider_Connected(object sender, EventArgs e)
        {
            TWE("Provider_Connected", null);
            Start();
            TWL("Provider_Connected", null);
        }

        private void Provider_Disconnected(object sender, EventArgs e)
        {
            TWE("Provider_Disconnected", null);
            Stopp();
            TWL("Provider_Disconnected", null);
        }

        #endregion

        #region Start

        private void Start()
        {
            TWE("Start", "");
            // The info item is registered before the thread starts, and the task then updates this
            // same instance.
            m_provider.AddInfoItem(m_InfoItem);
            m_StartDelegateThread.Start();
            TWL("Start", null);
        }

        #endregion

        #region Stopp

        private void Stopp()
        {
            TWE("Stoppt", "");
            m_provider.RemoveInfoItem(m_InfoItem);
            m_StartDelegateThread.Stop();
            // Only IsConnected is cleared; the management object stays until the next
            // StartServiceTask run cleans it up, and the conversion methods keep checking its own
            // Connected flag.
            IsConnected = false;
            TWL("Stopp", null);
        }

        #endregion

        private void StartServiceTask()
        {
            try
            {
                TWE("StartServiceTask", null);
                ServiceResultArgs args;

                // Retry backoff: the n-th failed attempt waits n × 3000 ms times a random factor
                // in [0, 1), capped at 60000 ms. Example: the third failure with factor 0.5 gives
                // 3 × 3000 × 0.5 = 4500 ms. The cap can only apply from the 21st failure on, since
                // 20 × 3000 = 60000.
                int reconnectCount = 1;
                int delayBase = 3 * 1000;
                int maxDelayTime = 60 * 1000;
                System.Random rand = new System.Random();

                do
                {
                    // Each attempt starts from a fresh management object, and the previous one is
                    // detached from ConnectedChanged and cleaned up first. The handler is attached
                    // only after a success, and removing a handler that is not attached does
                    // nothing.
                    if (m_managementAddressTranslator != null)
                    {
                        m_managementAddressTranslator.ConnectedChanged -= new EventHandler(m_managementAddressTranslator_ConnectedChanged);
                        m_managementAddressTranslator.CleanUp();
                        m_managementAddressTranslator = null;
                    }

                    // Start is called with the provider's connection settings, and its result
                    // decides whether the loop retries.
                    m_managementAddressTranslator = new AddressTranslatorManagement();

                    //Verbindung herstellen
                    args = m_managementAddressTranslator.Start(m_provider.Parameters.Connection.Server,
                                            m_provider.Parameters.Connection.Port,
                                            m_provider.Parameters.Connection.Userid,
                                            m_provider.Parameters.Connection.PasswordDecrypt,
                                            m_provider.Parameters.Connection.UseHttps,
                                            m_provider.Parameters.Connection.UseStandardProxy,
                                            m_provider.Parameters.Connection.SingleSignOn);

                    // When KeepConnected is false, a failed attempt neither waits nor marks the
                    // item disabled; the loop ends and the service stays unconnected.
                    if (!args.Successful && m_provider.KeepConnected)
                    {
                        m_InfoItem.ChangeTo(ComponentStates.disabled, l_sDisconnectText, l_sDisconnectSolutionText);
                        // Post-increment: the first failure uses factor 1, the next uses 2, and so
                        // on.
                        int delayTime = (int)(reconnectCount++ * delayBase * rand.NextDouble());
                        if (delayTime > maxDelayTime)
                        {
                            delayTime = maxDelayTime;
                        }
                        TW("delayTime for reconnect = " + delayTime.ToString());

                        // WaitingForReconnect receives the delay divided by 10 with integer
                        // division, so 4500 becomes 450.
                        int secondsRetry = delayTime / 10;
                        m_managementAddressTranslator.WaitingForReconnect(secondsRetry);
                    }
                }
                while (m_provider.KeepConnected && !args.Successful);

                // Reached either on success or on failure after KeepConnected turned false.
                if (args.Successful)
                {
                    // ConnectedChanged is hooked only once connected, so later drops and
                    // recoveries update the info item.
                    m_managementAddressTranslator.ConnectedChanged += new EventHandler(m_managementAddressTranslator_ConnectedChanged);
                    m_InfoItem.ChangeTo(ComponentStates.ok);
                    IsConnected = true;
                    TW("AddressTranslatorService connected!");
                }
            }
            catch (ThreadAbortException)
            {
                //Plugin terminating...
            }
            catch (Exception ex)
            {
                // Any other exception ends the task without setting IsConnected; it is reported,
                // and no further retry happens here.
                Diagnostics.Failure.DoDevelopmentRequest(ex);
            }

            // The runtime rethrows a ThreadAbortException at the end of its catch block, so this
            // leave trace runs only when the task ends normally or after another exception.
            TWL("StartServiceTask", null);
        }
                                       
        /// <summary>
        /// Mirrors the management object's Connected flag into the info item and leaves IsConnected
        /// unchanged.
        /// </summary>
        private void m_managementAddressTranslator_ConnectedChanged(object sender, EventArgs e)
        {
            if (m_managementAddressTranslator.Connected)
            {
                m_InfoItem.ChangeTo(ComponentStates.ok);
            }
            else
            {
                m_InfoItem.ChangeTo(ComponentStates.disabled, l_sConnectionProblemText, l_sDisconnectSolutionText);
            }
        }

        #region public functions

        /// <summary>
        /// Converts the passed local id into its international representation.
        /// </summary>
        /// <param name="sId">A string of the local phone number.</param>
        /// <param name="eInputMode">Informs the server about which kind of phone number was submitted.</param>
        public override UriResultArgs ConvertToInternational(string sId, InputModes eInputMode)
        {
            TWE("ConvertToInternational", "Id = '" + sId + "' - InputMode = " + eInputMode.ToString());
            UriResultArgs returnargs = new UriResultArgs("AddressTranslatorService is disconnected", "");
            // When not connected this returns null, and the prepared disconnected result only
            // appears in the trace.
            if ((m_managementAddressTranslator == null) || (!m_managementAddressTranslator.Connected))
            {
                TWL("ConvertToInternational", returnargs.ToString());
                return null;
            }
            // Maps the public input mode to the server's mode: LocalPlusWithoutAC to LocalText,
            // LocalWithoutAC to Local, and WithAC to Intern.
            switch (eInputMode)
            {
                case InputModes.LocalPlusWithoutAC:
                    returnargs = m_managementAddressTranslator.ConvertLocalToGnf2(m_provider.Parameters.Connection.SymUserId, AddressTranslatorManagement.InputModes.LocalText, sId);
                    break;
                case InputModes.LocalWithoutAC:
                    returnargs = m_managementAddressTranslator.ConvertLocalToGnf2(m_provider.Parameters.Connection.SymUserId, AddressTranslatorManagement.InputModes.Local, sId);
                    break;
                case InputModes.WithAC:
                    returnargs = m_managementAddressTranslator.ConvertLocalToGnf2(m_provider.Parameters.Connection.SymUserId, AddressTranslatorManagement.InputModes.Intern, sId);
                    break;
                // Try asks as LocalText first and falls back to Intern when that fails, yields no
                // uri or empty address, or returns an address not starting with '+'. Example: a
                // LocalText answer of '0123' triggers the Intern request, and that second result
                // is returned whatever it is.
                case InputModes.Try:
                    returnargs = m_managementAddressTranslator.ConvertLocalToGnf2(m_provider.Parameters.Connection.SymUserId, AddressTranslatorManagement.InputModes.LocalText, sId);
                    if (!returnargs.Successful || returnargs.Uri == null || string.IsNullOrEmpty(returnargs.Uri.Address) || !returnargs.Uri.Address.StartsWith("+"))
                    {
                        returnargs = m_managementAddressTranslator.ConvertLocalToGnf2(m_provider.Parameters.Connection.SymUserId, AddressTranslatorManagement.InputModes.Intern, sId);
                    }
                    break;
                // Unknown modes are reported and answered with a failed result rather than null.
                default:
                    Diagnostics.Failure.DoDevelopmentRequest("Unknown inputmode: " + eInputMode.ToString());
                    returnargs = new UriResultArgs("InputMode is not supported", "");
                    break;
            }

            TWL("ConvertToInternational", returnargs.ToString());
            return returnargs;
        }

        /// <summary>
        /// Unlike ConvertToInternational, this returns a failed result instead of null when
        /// disconnected, and it always uses the Local mode. Its trace lines reuse the name
        /// ConvertToInternational.
        /// </summary>
        public UriResultArgs ConvertToInternationalEx(string sId)
        {
            TWE("ConvertToInternational", "Id = '" + sId + "'");
            UriResultArgs resultArgs;
            if ((m_managementAddressTranslator == null) || (!m_managementAddressTranslator.Connected))
            {
                // i-Schutz
                resultArgs = new UriResultArgs("AddressTranslatorService is disconnected", "");
                TWL("ConvertToInternational", resultArgs.ToString());
                return resultArgs;
            }
            resultArgs = m_managementAddressTranslator.ConvertLocalToGnf2(m_provider.Parameters.Connection.SymUserId, AddressTranslatorManagement.InputModes.Local, sId);
            TWL("ConvertToInternational", resultArgs.ToString());
            return resultArgs;
        }

        #endregion

        #region trace

        /// <summary>
        /// Entry trace marked '(E)'; parameters are appended only when non-empty.
        /// </summary>
        private void TWE(string sName, string sParameters)
        {
            if (!String.IsNullOrEmpty(sParameters))
            {
                TW(sName + " (E) - " + sParameters);
            }
            else
            {
                TW(sName + " (E)");
            }
        }

        /// <summary>
        /// Leave trace marked '(L)'; the return value is appended when not null.
        /// </summary>
        private void TWL(string sName, object oReturn)
        {
            if (oReturn != null)
            {
                TW(sName + " (L) - Return = " + oReturn.ToString());
            }
            else
            {
                TW(sName + " (L)");
            }
        }

        /// <summary>
        /// Writes only while tracing is active, under the category 'SSATS'.
        /// </summary>
        private void TW(string sText)
        {
            if (!Diagnostics.Trace.Active) return;
            Diagnostics.Trace.WriteLine(sText, "SSATS");
        }

        #endregion
    }
}
