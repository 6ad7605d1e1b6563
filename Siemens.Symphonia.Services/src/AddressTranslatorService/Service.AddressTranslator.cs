/*
 * Converts a local or dialed phone number into an international number starting with '+', through
 * one of two SOAP proxies. The proxy is chosen once per instance from the registry value
 * UseAddressTranslation. Each public conversion first returns early for empty input and for
 * numbers that already pass IsNumberInternationalForE164. Otherwise PrepareServiceParameter makes
 * sure an endpoint is known, and SetParameter points the active proxy at it. Any exception from a
 * service call clears ServiceInfo, so the next call discovers the endpoint again. In
 * AddressTranslation mode, ConvertLocalToGnf and ConvertLocalToGnf2 both end up in ConvertAddress.
 */
using System;
using System.Collections.Generic;
using Siemens.Diagnostics;
using Siemens.Runtime;
using Siemens.Symphonia.Services.AddressTranslationWebService;
using Siemens.Symphonia.Services.AddressTranslatorWebService;
using Uri = Siemens.Runtime.Uri;

namespace Siemens.Symphonia.Services.AddressTranslatorService
{
    public class AddressTranslatorManagement : Service
    {
        /// <summary>
        /// Legacy proxy; created only when m_UseAddressTranslation is false, otherwise it stays
        /// null.
        /// </summary>
        private AddressTranslator_Service m_AddressTranslatorService;
        /// <summary>
        /// Created only when m_UseAddressTranslation is true; ConvertAddress always calls through
        /// this proxy.
        /// </summary>
        private AddressTranslation_Service m_AddressTranslationService;
        /// <summary>
        /// Derived in the constructor from the active proxy's Url as it is before any endpoint is
        /// applied, and handed to Init1 by Start.
        /// </summary>
        private string m_sServiceName;
        private List<ServiceParameter> m_listServices = new List<ServiceParameter>();

        private enum OutputModes
        {
            Gnf = 0, //GNF
            Pnp, //PNP
            PnpAndGnf, //PNP and GNF
            PassThru, //with density (tel-uri) Att.: not suited for connected number in CW
            Invalid = 9
        }

        /// <summary>
        /// These values are sent unchanged as the integer lineout field of the legacy request. In
        /// AddressTranslation mode only the first three get their own ConvertModes mapping, and
        /// Intern, Local and LocalText fall back to UINormalization_EXTENDED.
        /// </summary>
        public enum InputModes
        {
            WithLineOut = 0, //uses lineoutmode in db related of the number of context (DefaultContext = 0)
            Manual = 2, //follows a manual done convert
            Hp8000 = 4, //specific modus as description
            Intern = 8,
            Local = 16,
            LocalText = 32
        }

        /// <summary>
        /// The numeric values 6, 7 and 8 are cast to int and sent as the mode field of
        /// ConvertAddressRequest.
        /// </summary>
        public enum ConvertModes
        {
            UINormalization_FAIL_ON_ERROR = 6,
            UINormalization_PASS_THROUGH_ON_ERROR = 7,
            UINormalization_EXTENDED = 8
        }

        /// <summary>
        /// Hint text loaded once for the type through Lng.GetString. ConvertAddress attaches it as
        /// info when a failure message says the number could not be converted to global format.
        /// </summary>
        private static string l_sNumberFormatRequired = Lng.GetString("AddressTranslatorManagement",
            "msgboxErrorInternationalNumber.Text",
            "Only allow numbers between 0-9 and characters ()+- for example, +1(555)010 - 12345.");

        /// <summary>
        /// Raised with this object as sender when the legacy proxy's asynchronous conversion
        /// completes. It never fires in AddressTranslation mode, because the forwarding handler is
        /// attached only to the legacy proxy.
        /// </summary>
        public event convertLocalToNormalizedNumberCompletedEventHandler ConvertLocalToNormalizedNumberCompleted;

        /// <summary>
        /// Read as a field initializer, so it is set before the constructor body runs. A missing
        /// registry value reads as 1 and selects the AddressTranslation interface. Changing the
        /// value takes effect only for new instances.
        /// </summary>
        private bool m_UseAddressTranslation =
            Registry.ReadInt32(Registry.RegistryRoots.HKeyLocalMachine, @"SOFTWARE\Elmerio\PridaLor",
                "UseAddressTranslation", 1, false) == 1;

        /// <summary>
        /// Builds exactly one proxy, according to m_UseAddressTranslation. It returns early in the
        /// AddressTranslation branch, so the legacy proxy and its event wiring are skipped there.
        /// Both branches read SoapRequestTimeout into the proxy's Timeout, using 15000 when the
        /// value is absent.
        /// </summary>
        public AddressTranslatorManagement()
        {
            if (m_UseAddressTranslation)
            {
                TW("AddressTranslator service used AddressTranslation interface");
                m_AddressTranslationService = new AddressTranslation_Service();
                m_AddressTranslationService.UserAgent = UserAgent;

                m_AddressTranslationService.Timeout = Registry.ReadInt32(Registry.RegistryRoots.HKeyLocalMachine,
                    @"SOFTWARE\Elmerio\PridaLor", "SoapRequestTimeout", 15000, false);

                // The name comes from the proxy's initial Url rather than a discovered endpoint;
                // SetParameter replaces the Url later.
                m_sServiceName = GetServiceNameFromUrl(m_AddressTranslationService.Url);
                return;
            }

            m_AddressTranslatorService = new AddressTranslator_Service();
            m_AddressTranslatorService.UserAgent = UserAgent;
            m_AddressTranslatorService.convertLocalToNormalizedNumberCompleted +=
                m_AddressTranslatorService_convertLocalToGNFCompleted;

            m_AddressTranslatorService.Timeout = Registry.ReadInt32(Registry.RegistryRoots.HKeyLocalMachine,
                @"SOFTWARE\Elmerio\PridaLor", "SoapRequestTimeout", 15000, false);

            m_sServiceName = GetServiceNameFromUrl(m_AddressTranslatorService.Url);
        }

        /// <summary>
        /// Initializes the base Service with the connection settings and m_sServiceName. If no
        /// ServiceInfo was obtained, the Init1 result is rewritten with the "no service found"
        /// texts instead of being returned as is.
        /// </summary>
        public ServiceResultArgs Start(string sServer, int iPort, string sUser, string sPassword, bool bUseHttps,
            bool bUseStandardProxy, bool bUseSingleSignOn)
        {
            var ret = Init1(sServer, iPort, sUser, sPassword, bUseHttps, bUseStandardProxy, bUseSingleSignOn,
                m_sServiceName, "");
            if (ServiceInfo == null)
            {
                ret.ChangeTo("no service found", "reconnect is started");
            }

            return ret;
        }

        /// <summary>
        /// Passes the legacy proxy's completion on to subscribers of
        /// ConvertLocalToNormalizedNumberCompleted, with this object as sender; the null check
        /// skips the call when nobody has subscribed.
        /// </summary>
        private void m_AddressTranslatorService_convertLocalToGNFCompleted(object sender,
            convertLocalToNormalizedNumberCompletedEventArgs e)
        {
            if (ConvertLocalToNormalizedNumberCompleted != null)
                ConvertLocalToNormalizedNumberCompleted(this, e);
        }

        /// <summary>
        /// There are two near-identical builders because each proxy namespace has its own
        /// SoapHeaderAuthentication type. Both put the authentication statement under the key
        /// AUTHN_STATEMENT.
        /// </summary>
        private AddressTranslatorWebService.SoapHeaderAuthentication CreateSoapHeaderAuthentication(string AuthenticationStatement)
        {
            var SoapHeaderAuthentication = new AddressTranslatorWebService.SoapHeaderAuthentication();
            SoapHeaderAuthentication.Key = "AUTHN_STATEMENT";
            SoapHeaderAuthentication.Value = AuthenticationStatement;
            return SoapHeaderAuthentication;
        }

        private AddressTranslationWebService.SoapHeaderAuthentication CreateSoapHeaderAuthenticationAddressTranslation(
            string AuthenticationStatement)
        {
            var SoapHeaderAuthentication = new AddressTranslationWebService.SoapHeaderAuthentication();
            SoapHeaderAuthentication.Key = "AUTHN_STATEMENT";
            SoapHeaderAuthentication.Value = AuthenticationStatement;
            return SoapHeaderAuthentication;
        }

        /// <summary>
        /// Returns true once the active proxy has been configured. With no ServiceInfo it asks the
        /// base Service through GetServiceToUse; on failure nothing is configured and the callers
        /// skip the SOAP call.
        /// </summary>
        private bool PrepareServiceParameter()
        {
            TWE("PrepareServiceParameter", "");
            bool ret;
            if (ServiceInfo == null)
            {
                var ri = GetServiceToUse(null);
                if (ri.Successful)
                {
                    SetParameter();
                    ret = true;
                }
                else
                {
                    TW("no AddressTranslator/AddressTranslation service available, reconnect for this service is started");
                    ret = false;
                }
            }
            else
            {
                SetParameter();
                ret = true;
            }

            TWL("PrepareServiceParameter", ret);
            return ret;
        }

        /// <summary>
        /// Dereferences ServiceInfo, so it is only reached after ServiceInfo is set or
        /// GetServiceToUse has succeeded. URI, proxy and connection pool are re-applied on every
        /// call, so a rediscovered endpoint takes effect. The header is replaced only for a
        /// non-empty AuthenticationStatement; an empty one leaves any earlier header in place.
        /// </summary>
        private void SetParameter()
        {
            TWE("SetParameter", "");
            if (m_UseAddressTranslation)
            {
                TW("AddressTranslator service used AddressTranslation interface");
                m_AddressTranslationService.Url = ServiceInfo.URI;
                m_AddressTranslationService.Proxy = ServiceInfo.Proxy;

                SetConnectionPool(ServiceInfo.URI);

                var strAuth = AuthenticationStatement;
                if (!string.IsNullOrEmpty(strAuth))
                    m_AddressTranslationService.SoapHeaderAuthenticationValue =
                        CreateSoapHeaderAuthenticationAddressTranslation(strAuth);

                TWL("SetParameter", null);
                return;
            }

            m_AddressTranslatorService.Url = ServiceInfo.URI;
            m_AddressTranslatorService.Proxy = ServiceInfo.Proxy;

            SetConnectionPool(ServiceInfo.URI);

            var strAuthentication = AuthenticationStatement;
            if (!string.IsNullOrEmpty(strAuthentication))
                m_AddressTranslatorService.SoapHeaderAuthenticationValue =
                    CreateSoapHeaderAuthentication(strAuthentication);

            TWL("SetParameter", null);
        }

        /// <summary>
        /// Returns the number as a string. Empty input succeeds with an empty Gnf. A number already
        /// passing IsNumberInternationalForE164 comes back unchanged, untrimmed. In
        /// AddressTranslation mode the work goes through ConvertLocalToGnf2, and only the resulting
        /// Uri's Address is kept.
        /// </summary>
        public ConvertResultArgs ConvertLocalToGnf(string sContextId, InputModes eInputMode, string sLocalNumber)
        {
            TWE("ConvertLocalToGnf",
                "LocalNumber = \'" + sLocalNumber + "\' - InputMode = " + eInputMode + " - ContextId = \'" + sContextId +
                "\'");
            if (m_UseAddressTranslation)
            {
                TW("AddressTranslator service used AddressTranslation interface");
                var uriRes = ConvertLocalToGnf2(sContextId, eInputMode, sLocalNumber);
                if (uriRes.Successful)
                {
                    var retO = new ConvertResultArgs(uriRes.Uri.Address);
                    TWL("ConvertLocalToGnf", retO);
                    return retO;
                }

                TWL("ConvertLocalToGnf", uriRes);
                return new ConvertResultArgs(uriRes.Exception);
            }

            if (string.IsNullOrEmpty(sLocalNumber))
            {
                TWL("ConvertLocalToGnf", "LocalNumber is not filled");
                return new ConvertResultArgs("");
            }

            if (IsNumberInternationalForE164(sLocalNumber)) // check if sLocalNumber already is e.164 conform
            {
                TWL("ConvertLocalToGnf", "LocalNumber already starts with '+'");
                return new ConvertResultArgs(sLocalNumber);
            }

            // Starts out successful with no number. If PrepareServiceParameter fails, the caller
            // gets a failed result.
            var ret = new ConvertResultArgs((Exception)null);
            ConvertLocalToNormalizedNumberReply l_SOAPConvertLocalToNormalizedNumberReply = null;
            try
            {
                // ChangeTo(string) stores the reply only if it starts with '+'; otherwise the
                // result is marked successful while Gnf stays null. A null reply or null
                // normalizednumber throws here and ends in the catch.
                if (PrepareServiceParameter())
                {
                    var l_SOAPConvertLocalToNormalizedNumberRequest = new ConvertLocalToNormalizedNumberRequest();
                    l_SOAPConvertLocalToNormalizedNumberRequest.contextid = sContextId;
                    l_SOAPConvertLocalToNormalizedNumberRequest.lineout = (int)eInputMode;
                    l_SOAPConvertLocalToNormalizedNumberRequest.localnumber = sLocalNumber;
                    l_SOAPConvertLocalToNormalizedNumberReply =
                        m_AddressTranslatorService.convertLocalToNormalizedNumber(
                            l_SOAPConvertLocalToNormalizedNumberRequest);
                    ret.ChangeTo(l_SOAPConvertLocalToNormalizedNumberReply.normalizednumber.normalizednumber);
                }
                else
                {
                    ret.ChangeTo(new Exception("no AddressTranslator service available"));
                }
            }
            catch (Exception ex)
            {
                ret.ChangeTo(ex);
                // Clearing ServiceInfo makes the next PrepareServiceParameter call discover the
                // service again.
                ServiceInfo = null;
            }

            TWL("ConvertLocalToGnf", ret);
            return ret;
        }

        /// <summary>
        /// Same conversion, returning a UriResultArgs. In AddressTranslation mode the input mode is
        /// mapped to a ConvertModes value, e.g. Manual (2) becomes
        /// UINormalization_PASS_THROUGH_ON_ERROR (7), and ConvertAddress is called with context
        /// type 0. The legacy path mirrors ConvertLocalToGnf but reports empty input as a failure.
        /// </summary>
        public UriResultArgs ConvertLocalToGnf2(string sContextId, InputModes eInputMode, string sLocalNumber)
        {
            if (m_UseAddressTranslation)
            {
                TWE("ConvertLocalToGnf2",
                    "LocalNumber = \'" + sLocalNumber + "\' - InputMode = " + eInputMode + " - ContextId = \'" +
                    sContextId + "\'");
                TW("AddressTranslator service used AddressTranslation interface");

                ConvertModes eMode;
                switch (eInputMode)
                {
                    case InputModes.WithLineOut:
                        eMode = ConvertModes.UINormalization_FAIL_ON_ERROR;
                        break;
                    case InputModes.Manual:
                        eMode = ConvertModes.UINormalization_PASS_THROUGH_ON_ERROR;
                        break;
                    case InputModes.Hp8000:
                        eMode = ConvertModes.UINormalization_EXTENDED;
                        break;
                    default:
                        TW("unknown Input Mode: " + eInputMode);
                        eMode = ConvertModes.UINormalization_EXTENDED;
                        break;
                }

                var retO = ConvertAddress(sContextId, 0, eMode, sLocalNumber);
                TWL("ConvertLocalToGnf2", retO);
                return retO;
            }

            TWE("ConvertLocalToGnf2",
                "LocalNumber = \'" + sLocalNumber + "\' - InputMode = " + eInputMode + " - ContextId = \'" + sContextId +
                "\'");
            // This stays the result when PrepareServiceParameter returns false, since that case
            // has no else branch.
            var ret = new UriResultArgs("Unknown Error", "");

            if (string.IsNullOrEmpty(sLocalNumber))
            {
                ret = new UriResultArgs("LocalNumber is not filled", "");
                TWL("ConvertLocalToGnf2", ret);
                return ret;
            }

            if (IsNumberInternationalForE164(sLocalNumber)) // check if sLocalNumber already is e.164 conform
            {
                ret = new UriResultArgs(new Uri(sLocalNumber));
                TWL("ConvertLocalToGnf", "LocalNumber already starts with '+'");
                return ret;
            }

            ConvertLocalToNormalizedNumberReply l_SOAPConvertLocalToNormalizedNumberReply = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    var l_SOAPConvertLocalToNormalizedNumberRequest = new ConvertLocalToNormalizedNumberRequest();
                    l_SOAPConvertLocalToNormalizedNumberRequest.contextid = sContextId;
                    l_SOAPConvertLocalToNormalizedNumberRequest.lineout = (int)eInputMode;
                    l_SOAPConvertLocalToNormalizedNumberRequest.localnumber = sLocalNumber;
                    l_SOAPConvertLocalToNormalizedNumberReply =
                        m_AddressTranslatorService.convertLocalToNormalizedNumber(
                            l_SOAPConvertLocalToNormalizedNumberRequest);
                    // A missing reply or inner number gives a failed result here rather than an
                    // exception, unlike ConvertLocalToGnf.
                    if (l_SOAPConvertLocalToNormalizedNumberReply == null ||
                        l_SOAPConvertLocalToNormalizedNumberReply.normalizednumber == null)
                    {
                        ret = new UriResultArgs("No convertion was done.", "");
                    }
                    else
                    {
                        ret = new UriResultArgs(new Uri(l_SOAPConvertLocalToNormalizedNumberReply.normalizednumber
                            .normalizednumber, "tel", ""));
                    }
                }
            }
            catch (Exception ex)
            {
                ret = new UriResultArgs(ex);
                // Forces rediscovery on the next call, as in ConvertLocalToGnf.
                ServiceInfo = null;
            }

            TWL("ConvertLocalToGnf2", ret);
            return ret;
        }

        /// <summary>
        /// Calls the AddressTranslation proxy, which the constructor creates only when
        /// m_UseAddressTranslation is true. Empty input fails with "Address is not filled", and
        /// E.164 input is wrapped without a service call. Otherwise the reply's normalizedaddress
        /// becomes a tel Uri.
        /// </summary>
        public UriResultArgs ConvertAddress(string sContext, int iContextType, ConvertModes eConvertMode,
            string sAddress)
        {
            TWE("ConvertAddress",
                "Address = \'" + sAddress + "\' - ConvertMode = " + eConvertMode + " - Context = \'" + sContext + "\'");
            TW("AddressTranslator service used AddressTranslation interface");
            var ret = new UriResultArgs("Unknown Error", "");

            if (string.IsNullOrEmpty(sAddress))
            {
                ret = new UriResultArgs("Address is not filled", "");
                TWL("ConvertLocalToGnf", ret);
                return ret;
            }

            if (IsNumberInternationalForE164(sAddress)) // check if sAddress already is e.164 conform
            {
                ret = new UriResultArgs(new Uri(sAddress));
                TWL("ConvertAddress", "LocalNumber already starts with '+'");
                return ret;
            }

            ConvertAddressReply l_SOAPConvertAddressReply = null;

            try
            {
                if (PrepareServiceParameter())
                {
                    var soapRequest = new ConvertAddressRequest();
                    soapRequest.contexttype = 0;
                    soapRequest.context = sContext;
                    soapRequest.mode = (int)eConvertMode;
                    soapRequest.address = sAddress;

                    l_SOAPConvertAddressReply = m_AddressTranslationService.convertAddress(soapRequest);
                    if (l_SOAPConvertAddressReply == null || l_SOAPConvertAddressReply.result == null)
                    {
                        ret = new UriResultArgs("No convertion was done.", "");
                    }
                    else
                    {
                        ret = new UriResultArgs(new Uri(l_SOAPConvertAddressReply.result.normalizedaddress
                            .normalizedaddress, "tel", ""));
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception message becomes the result text. The message is lowercased before
                // the search, so the match ignores case, and a match adds l_sNumberFormatRequired
                // as extra info. Unlike the other catch blocks, only the message is kept, not the
                // exception object.
                var info = "";

                if (ex.Message.ToLower()
                    .Contains("address translator could not convert dialed number to global format"))
                {
                    info = l_sNumberFormatRequired;
                }

                ret = new UriResultArgs(ex.Message, info);
                ServiceInfo = null;
            }

            TWL("ConvertAddress", ret);
            return ret;
        }

        /// <summary>
        /// Trims surrounding whitespace, then accepts only a leading '+' followed by digits, '*'
        /// and '#'. The trimmed copy is not returned, so callers pass the original string on.
        /// Examples: "+4989123" gives true, "+49 89" fails on the space, "+49+89" fails because
        /// nCount is 4 at the second '+', and "+" alone gives true. A null argument would throw, so
        /// every caller tests IsNullOrEmpty first.
        /// </summary>
        private static bool IsNumberInternationalForE164(string sNumber)
        {
            sNumber = sNumber.Trim();

            if (!sNumber.StartsWith("+")) return false;

            var nCount = 0;

            foreach (var c in sNumber.ToCharArray())
            {
                // nCount is the 1-based position of c, so '+' passes only as the first character.
                nCount += 1;

                switch (c)
                {
                    case '#':
                    case '*':
                    case '0':
                    case '1':
                    case '2':
                    case '3':
                    case '4':
                    case '5':
                    case '6':
                    case '7':
                    case '8':
                    case '9':
                        break;
                    case '+':
                        if (nCount != 1) return false;
                        break;
                    default:
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Either getter can return null, depending on which proxy the constructor created.
        /// </summary>
        protected AddressTranslator_Service WebService
        {
            get
            {
                return m_AddressTranslatorService;
            }
        }

        protected AddressTranslation_Service WebServiceAddressTranslation
        {
            get
            {
                return m_AddressTranslationService;
            }
        }

        /// <summary>
        /// Entry trace: writes the name with "(E)", adding the parameters only when they are
        /// non-empty.
        /// </summary>
        private void TWE(string sName, string sParameters)
        {
            if (string.IsNullOrEmpty(sParameters))
                TW(sName + " (E)");
            else TW(sName + " (E) - " + sParameters);
        }

        /// <summary>
        /// Exit trace: writes "(L)" plus the return value's ToString, which the result classes
        /// override to show the number or the base text.
        /// </summary>
        private void TWL(string sName, object oReturn)
        {
            if (oReturn == null)
                TW(sName + " (L)");
            else TW(sName + " (L) - Return = " + oReturn);
        }

        /// <summary>
        /// All tracing in this class ends here; nothing is written unless Trace.Active is set, and
        /// the category is SYATS. Callers still build their strings before this check.
        /// </summary>
        private void TW(string sText)
        {
            if (!Trace.Active) return;
            Trace.WriteLine(sText, "SYATS");
        }
    }

    /// <summary>
    /// A ServiceResultArgs that also carries the converted number as Gnf.
    /// </summary>
    public class ConvertResultArgs : ServiceResultArgs
    {
        private string m_sGnf;

        public ConvertResultArgs(Exception ex) : base(ex)
        {
        }

        public ConvertResultArgs(string sGnf) : base(true)
        {
            m_sGnf = sGnf;
        }

        public string Gnf
        {
            get
            {
                return m_sGnf;
            }
        }

        /// <summary>
        /// Marks the result successful even when sGnf has no leading '+'; in that case the previous
        /// Gnf is kept. A null sGnf throws on StartsWith.
        /// </summary>
        internal void ChangeTo(string sGnf)
        {
            if (sGnf.StartsWith("+"))
            {
                m_sGnf = sGnf;
            }

            ChangeTo(true);
        }

        /// <summary>
        /// Shows the number when one is set, otherwise the base text.
        /// </summary>
        public override string ToString()
        {
            if (m_sGnf == null) return base.ToString();
            return m_sGnf;
        }
    }
}
