// Stands in for the desktop client ODC: the answers to the SDK's lifecycle requests (components, indicators, clients, update info, web client, stop).
using System;
using System.Threading;
using Siemens.OptiClient.RemoteControlObjects;

namespace Odc
{
    /// <summary>
    /// The stand-in's own components and indicators, its version and update settings, its web
    /// client address, the message windows it shows on its console, and its end on a stop request.
    /// </summary>
    public partial class OdcRequestHandler
    {
        /// <summary>
        /// The version the stand-in reports; the major number sits in the parentheses.
        /// </summary>
        private const string ODC_VERSION = "PridaLor Desktop Client (32.1.0)";

        /// <summary>
        /// The time between answering a stop request and ending the process, so the reply still
        /// reaches the client.
        /// </summary>
        private const int STOP_DELAY = 500;

        private readonly ComponentInfo[] components = new ComponentInfo[]
        {
            new ComponentInfo { id = "CommunicationProvider", statusText = "running", additionalInfo = "", status = ComponentStatus.res },
            new ComponentInfo { id = "ServletService", statusText = "running", additionalInfo = "", status = ComponentStatus.res },
            new ComponentInfo { id = "RCA", statusText = "running", additionalInfo = "", status = ComponentStatus.res }
        };

        private readonly Indicator[] indicators = new Indicator[]
        {
            new Indicator { id = "Connection", statusText = "connected", tooltipText = "Connected to the UC server" }
        };

        private readonly SWUpdateInfo swUpdateInfo = new SWUpdateInfo { mode = UpdateMode.REMIND, site = "", intervall = 7, infoVersion = ODC_VERSION };

        private string webClientUrl = "https://127.0.0.1/webclient";

        private string webClientAuthId = Guid.NewGuid().ToString("N");

        /// <summary>
        /// The client loses or regains its UC server: every client is told the new limited mode.
        /// </summary>
        public void SetLimitedMode(bool limitedMode)
        {
            state.LimitedMode = limitedMode;
            SendEvent(new OnLimitedModeStateChangedEvent { limitedmode = limitedMode });
        }

        private Reply Answer(GetComponentInfoRequest request)
        {
            return new GetComponentInfoReply { componentInfos = components };
        }

        private Reply Answer(GetIndicatorRequest request)
        {
            return new GetIndicatorReply { indicators = indicators };
        }

        /// <summary>
        /// The number of SDK clients connected to the stand-in now.
        /// </summary>
        private Reply Answer(GetClientsConnectedRequest request)
        {
            lock (clients)
            {
                return new GetClientsConnectedReply { count = clients.Count };
            }
        }

        private Reply Answer(ShowMessageWindowRequest request)
        {
            Console.WriteLine("Message window (" + request.status + "): " + request.titel + ": " + request.text);
            return new ShowMessageWindowReply();
        }

        private Reply Answer(GetSWUpdateInfoRequest request)
        {
            return new GetSWUpdateInfoReply { swUpdateInfo = swUpdateInfo };
        }

        private Reply Answer(GetWebClientAddressRequest request)
        {
            lock (state.Lock)
            {
                return new GetWebClientAddressReply { url = webClientUrl, authId = webClientAuthId, hostUrl = new System.Uri(webClientUrl).Host };
            }
        }

        /// <summary>
        /// Answers, then ends the stand-in shortly after, as the desktop client ends on this request.
        /// </summary>
        private Reply Answer(StopOdcRequest request)
        {
            Thread stopper = new Thread(() =>
            {
                Thread.Sleep(STOP_DELAY);
                Environment.Exit(0);
            });
            stopper.IsBackground = true;
            stopper.Start();
            return new StopOdcReply();
        }
    }
}
