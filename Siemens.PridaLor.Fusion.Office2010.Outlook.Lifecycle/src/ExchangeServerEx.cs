/*
 * Reports whether the local Outlook profile counts as connected to an Exchange server by reading
 * the session's Exchange connection mode and reducing it to a boolean. Both public checks first
 * create one shared Outlook automation object on demand, so the first call pays the startup cost
 * and later calls reuse it. The two checks differ only in how they reach the session and what they
 * log. Any failure is logged and reported as not connected.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Outlook;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.PridaLor.Fusion.Office2010.Outlook.MTSupport;


using PridaLor.Logger;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration;
using Siemens.NorsaRio.Sdk.Osc.Lifecycle;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.License;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle
{
    public class ExchangeServerEx
    {
        protected static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Shared by both public checks and created lazily by initOutlook. It stays null until
        /// creation succeeds, so a failed creation is retried on the next call.
        /// </summary>
        static Microsoft.Office.Interop.Outlook.Application outlook = null;

        private static void initOutlook()
        {
            if (null == outlook)
            {
                #region Call Outlook.Application COM API

                // The .net specific call to create an instance of the object (new ApplicationClass())
                // would have thrown a COM exception when Outlook and this application were running under different users.
                //
                // By Specifying the COM ClsId 0006F03A-0000-0000-C000-000000000046
                // representing the Outlook.Application from the COM API we can prevent this COM Exception.

                var outlookType = Type.GetTypeFromCLSID(
                    new Guid("0006F03A-0000-0000-C000-000000000046"));

                // If CreateInstance throws, the field stays null and the exception reaches the
                // caller's catch block, which then returns false.
                outlook = (Microsoft.Office.Interop.Outlook.Application)Activator.CreateInstance(outlookType);

                #endregion
            }
        }

        /// <summary>
        /// Returns true for online mode and for every cached mode, including the cached offline and
        /// cached disconnected modes, and false for no Exchange, offline and disconnected. Never
        /// throws: any COM or creation error is caught and yields false.
        /// </summary>
        public static bool isConnected()
        {
            // Starting at false means that the error path and any mode the switch does not list
            // both report not connected.
            bool isConnected = false;
            try
            {
                initOutlook();
                // Goes through the MAPI namespace and then its Session, where isConnectedEx reads
                // outlook.Session directly; both end at the same session's connection mode.
                Microsoft.Office.Interop.Outlook.NameSpace session = outlook.GetNamespace("MAPI");
                Microsoft.Office.Interop.Outlook.OlExchangeConnectionMode nMode = session.Session.ExchangeConnectionMode;
                switch (nMode)
                {
                    case Microsoft.Office.Interop.Outlook.OlExchangeConnectionMode.olNoExchange:
                    case Microsoft.Office.Interop.Outlook.OlExchangeConnectionMode.olOffline:
                    case Microsoft.Office.Interop.Outlook.OlExchangeConnectionMode.olDisconnected:
                        {
                            isConnected = false;
                        }
                        break;
                    // Cached modes count as connected even when Outlook is working offline. For
                    // example, olCachedOffline returns true here, while olOffline above returns
                    // false.
                    case Microsoft.Office.Interop.Outlook.OlExchangeConnectionMode.olCachedOffline:
                    case Microsoft.Office.Interop.Outlook.OlExchangeConnectionMode.olCachedDisconnected:
                    case Microsoft.Office.Interop.Outlook.OlExchangeConnectionMode.olCachedConnectedHeaders:
                    case Microsoft.Office.Interop.Outlook.OlExchangeConnectionMode.olCachedConnectedDrizzle:
                    case Microsoft.Office.Interop.Outlook.OlExchangeConnectionMode.olCachedConnectedFull:
                    case Microsoft.Office.Interop.Outlook.OlExchangeConnectionMode.olOnline:
                        {
                            isConnected = true;
                        }
                        break;
                }
                // Offline is read only for this log line and does not affect the result. A throw
                // here is caught after isConnected has already been set, so the method still
                // returns the mode-based value.
                log.debug("outlookIsConnectedToExchangeServer: offline=" + session.Offline.ToString() + ",  connectionMode=" + nMode.ToString() + ", result=" + isConnected.ToString());
            }
            catch (System.Exception ex)
            {
                // Swallowing the exception keeps callers free of COM errors, but they cannot tell
                // a failure apart from a real disconnected state.
                log.error("an unexpected exception occurs during detection of connection state to the exchange server {0}", ex);
            }
            return isConnected;
        }

        /// <summary>
        /// Uses the same mode-to-boolean mapping and error handling as isConnected, and also logs
        /// each time it is entered.
        /// </summary>
        public static bool isConnectedEx()
        {
            log.debug("isConnectedEx");
            bool isConnected = false;
            try
            {
                initOutlook();
                // Reads ExchangeConnectionMode straight from the application's Session, with no
                // GetNamespace call.
                Microsoft.Office.Interop.Outlook.OlExchangeConnectionMode nMode = outlook.Session.ExchangeConnectionMode;
                switch (nMode)
                {
                    case Microsoft.Office.Interop.Outlook.OlExchangeConnectionMode.olNoExchange:
                    case Microsoft.Office.Interop.Outlook.OlExchangeConnectionMode.olOffline:
                    case Microsoft.Office.Interop.Outlook.OlExchangeConnectionMode.olDisconnected:
                        {
                            isConnected = false;
                        }
                        break;
                    case Microsoft.Office.Interop.Outlook.OlExchangeConnectionMode.olCachedOffline:
                    case Microsoft.Office.Interop.Outlook.OlExchangeConnectionMode.olCachedDisconnected:
                    case Microsoft.Office.Interop.Outlook.OlExchangeConnectionMode.olCachedConnectedHeaders:
                    case Microsoft.Office.Interop.Outlook.OlExchangeConnectionMode.olCachedConnectedDrizzle:
                    case Microsoft.Office.Interop.Outlook.OlExchangeConnectionMode.olCachedConnectedFull:
                    case Microsoft.Office.Interop.Outlook.OlExchangeConnectionMode.olOnline:
                        {
                            isConnected = true;
                        }
                        break;
                }
                // Reading Session.Offline again makes one more COM call, which is used only for
                // logging.
                log.debug("Connection (ex) mode: offline=" + outlook.Session.Offline.ToString() + ",  nMode=" + nMode.ToString() + ", result=" + isConnected.ToString());
            }
            catch (System.Exception ex)
            {
                log.error("an unexpected exception occurs during detection of connection state to the exchange server {0}", ex);
            }
            return isConnected;
        }
    }
}
