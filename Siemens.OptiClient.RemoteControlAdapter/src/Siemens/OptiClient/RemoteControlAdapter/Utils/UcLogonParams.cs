using System;
using System.Text;
using Siemens.Symphonia.Services;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.ProfessionalService;
using Siemens.Diagnostics.Logging;
using Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.OptiClient.RemoteControlAdapter.Utils
{
    using ProfessionalService = Siemens.OptiClient.ProfessionalService.ProfessionalService;

    /// <summary>
    /// A lazily created singleton with the logon settings. It is filled from the server logon
    /// parameters first and from the client configuration second.
    /// </summary>
    public class UCLogonParams
    {
        // logger for this class
        private static ILogger log = LoggerFactory.GetCurrentClassLogger(LogCategory.CATEGORY);
        private static object locker = new object();
        private static UCLogonParams INSTANCE = null;

        // configuration key for reading the port of the application server
        private const string CONFIG_KEY_PORT = @"siemens.opticlient.sharedservices.sharedservicesprovider/connection/port";
        // configuration key for reading if the application server uses HTTPS
        private const string CONFIG_KEY_USEHTTPS = "siemens.opticlient.sharedservices.sharedservicesprovider/connection/usehttps";
        // configuration key for reading the server name
        private const string CONFIG_KEY_SERVER = "siemens.opticlient.sharedservices.sharedservicesprovider/connection/server";
        // configuration key for reading the server user's password in base 64 encoding
        private const string CONFIG_KEY_PWD = "siemens.opticlient.sharedservices.sharedservicesprovider/connection/password";
        // configuration key for reading the usage of the standard proxy value
        private const string CONFIG_KEY_USESTANDARDPROXY = "siemens.opticlient.sharedservices.sharedservicesprovider/connection/usestandardproxy";

        /**
         * private instance variables holding the UC Logon Parameter
         */
        private int port;
        private Boolean useHttps;
        private string server;
        private string userId;
        private string password;
        private Boolean useStandardProxy;
        private Boolean singleSignOn;

        private UCLogonParams()
        {
        }
        /// <summary>
        /// Creation is locked. When init fails, the instance is dropped so the next call tries
        /// again. Callers must handle null.
        /// </summary>
        public static UCLogonParams getUCLogonParams()
        {
            lock (locker)
            {
                if (INSTANCE == null)
                {
                    INSTANCE = new UCLogonParams();
                    if (!INSTANCE.init())
                    {
                        INSTANCE = null;
                    }
                }

                return INSTANCE;
            }
        }

        /**
         * returns the port of the UC application server from the Symphonia 
         * middleware library
         */
        public int getPort()
        {
            return port;
        }


        /**
         * returns true if the UC application server will be accessed via HTTPS
         */
        public Boolean getUseHttps()
        {
            return useHttps;
        }

        /**
         * returns the server name of the UC application server
         */
        public string getServer()
        {
            return server;
        }


        /**
         * returns the user id the UC application server will be accessed with
         */
        public string getUserId()
        {
            return userId;
        }

        /**
         * returns the password of the user the UC application server will be 
         * accessed with
         */
        public string getPassword()
        {
            return password;
        }

        /**
         * returns if the standard proxy will be used to access the UC application
         * server
         */
        public Boolean getUseStandardProxy()
        {
            return useStandardProxy;
        }


        /**
         * returns if the single sign on mode will be used to logon to the UC 
         * application server
         */
        public Boolean getSingleSignOn()
        {
            return singleSignOn;
        }


        /**
         * initializes the internal representation of the UC Logon Params from whitebord or ODC configuration
         */
        private Boolean init()
        {

            // The configuration is read only when the logon parameters are unavailable.
            if (!readFromWhiteBoard())
            {
                if (!readFromODCConfiguration())
                {
                    return false;
                }
            }
            return true;
        }


        /**
         * reads the UC logon paraemter from the ODC configuration
         */
        private Boolean readFromODCConfiguration()
        {
            try
            {
                log.Debug("Reading UC Logon Paramter from ODC Configuration.");
                // A value that is not "True" or "False" throws a parse error. That error is
                // caught, so the configuration read counts as failed.
                useHttps = Boolean.Parse(Siemens.OptiClient.Config.Config.GetString(CONFIG_KEY_USEHTTPS, "True"));
                // port may be 4709 (https) or 4708 (http)
                // Fix SKFIVE-512: Config class only ready if Elmerio.OptiClient.Config is referenced somewhere at the caller.
                if (useHttps)
                {
                    port = Int32.Parse(Siemens.OptiClient.Config.Config.GetString(CONFIG_KEY_PORT, "4709"));
                }
                else
                {
                    port = Int32.Parse(Siemens.OptiClient.Config.Config.GetString(CONFIG_KEY_PORT, "4708"));
                }
                server = Siemens.OptiClient.Config.Config.GetString(CONFIG_KEY_SERVER);
                // Both branches end in the same cached user ID lookup. An empty result makes this
                // read fail.
                if (string.IsNullOrEmpty(OdcHelper.getMyOwnSymphoniaId()))
                {
                    userId = OdcHelper.getUCUserID();
                }
                else
                {
                    userId = OdcHelper.getMyOwnSymphoniaId();
                }
                // Base64 input that does not decode gives an empty password rather than an
                // exception.
                password = base64Decode(Siemens.OptiClient.Config.Config.GetString(CONFIG_KEY_PWD));
                useStandardProxy = Boolean.Parse(Siemens.OptiClient.Config.Config.GetString(CONFIG_KEY_USESTANDARDPROXY, "True"));
                // The configuration path never enables single sign-on.
                singleSignOn = false;
                // return true if at least one entry was found
                if (String.IsNullOrEmpty(userId) == false)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                log.Error("Error reading Logon Parameter from ODC Configuration, Exception = ", e);
            }

            return false;
        }


        /**
         * reads the UC logon paraemter from the ODS whiteboard service 
         */
        private bool readFromWhiteBoard()
        {
            try
            {
                ProfessionalService pService = OdcHelper.getOSCServiceWhiteboard();
                if (pService != null)
                {
                    LogonParameters tmpParams = pService.SymphoniaServicesLogonParameter;
                    if (tmpParams != null)
                    {
                        log.Debug("Reading UC Logon Paramter from Whiteboard.");
                        server = tmpParams.Server;
                        port = tmpParams.Port;
                        // The Symphonia user ID takes priority, and the plain user ID is used only
                        // when it is empty.
                        if (string.IsNullOrEmpty(tmpParams.SymUserId))
                        {
                            userId = tmpParams.UserId;
                        }
                        else
                        {
                            userId = tmpParams.SymUserId;
                        }
                        password = tmpParams.Password;
                        useHttps = tmpParams.UseHttps;
                        useStandardProxy = tmpParams.UseStandardProxy;
                        singleSignOn = tmpParams.SingleSignOn;
                        // Success here depends only on the parameters being present. An empty user
                        // ID still counts as a successful read.
                        return true;
                    }
                }
            }
            catch (Exception e)
            {
                log.Error("Error reading UC Logon Paramter from Whiteboard, Exception = ", e);
            }
            return false;
        }

        /**
         * Base64 decode a String using an encoding name that is supported by the Java Environment 
         * matching with the Base64 encoding
         */
        private string base64Decode(string str)
        {
            string result = "";
            try
            {
                // The bytes are decoded as UTF-8. A null or malformed input is logged and gives an
                // empty string.
                byte[] tempArray = Convert.FromBase64String(str);
                result = System.Text.Encoding.UTF8.GetString(tempArray);
            }
            catch (Exception e)
            {
                log.Error("Base64 Decode Error, Exception = ", e);
            }

            return result;
        }

    }//UCLogonParams

}
