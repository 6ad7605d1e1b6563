using Microsoft.Win32;
using PridaLor.Logger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;

namespace Siemens.NorsaRio.Office.Common
{
    /// <summary>
    /// Bean class that transports configuration data. This is loaded from and persisted to a file.
    /// </summary>
    public class ConfigurationData
    {
        /// <summary>
        /// Written into every new instance through the version field, so it is also what a freshly
        /// serialized file records.
        /// </summary>
        private const string BEAN_VERSION = "0.0.15";
        /// <summary>
        /// Default value for execution delay
        /// </summary>
        public const int DEFAULT_DELAY = 60000;
        /// <summary>
        /// Default value for appointment grace period
        /// </summary>
        public const int DEFAULT_APPOINTMENT_GRACEPERIOD = 60000;
        /// <summary>
        /// True if name recording of audio conference is activated by default
        /// </summary>
        public const bool DEFAULT_NAME_RECORDING = true;
        /// <summary>
        /// True if moderated conference of audio conference is activated by default
        /// </summary>
        public const bool DEFAULT_MODERATED_CONFERENCE = true;
        /// <summary>
        /// True if one click conference of audio conference is activated by default
        /// </summary>
        public const bool DEFAULT_ONE_CLICK_CONFERENCE = false;
        /// <summary>
        /// True if web conference is activated by default
        /// </summary>
        public const bool DEFAULT_ADD_WEB_CONFERENCE = false;
        /// <summary>
        /// True if video conference is activated by default
        /// </summary>
        public const bool DEFAULT_ADD_VIDEO_CONFERENCE = false;
        /// <summary>
        /// True if presence shoul be checked by default
        /// </summary>
        public const bool DEFAULT_USE_PRESENCE = true;
        /// <summary>
        /// True if call out should be used by default
        /// </summary>
        public const bool DEFAULT_CALLOUT = true;
        /// <summary>
        /// True if should use windows authentication by default
        /// </summary>
        public const bool DEFAULT_USE_WINAUTH = false;
        /// <summary>
        /// True if should use SSO authentication by default
        /// </summary>
        public const bool DEFAULT_USE_SSO = false;
        /// <summary>
        /// True if should use HTTPS in connection by default
        /// </summary>
        public const bool DEFAULT_USE_HTTPS = true;
        /// <summary>
        /// True if should user is allow to define its own default setting
        /// </summary>
        public const bool DEFAULT_CALLOUT_USERCONTROLLABLE = true;
        /// <summary>
        /// Default dialing information to display.
        /// -> 0 meaning Location, -> 1 meaning CostCenter, 2 meaning Local Address
        /// </summary>
        public const int DEFAULT_DIALOPTION_LOCATION = 0;

        /// <summary>
        /// Holds BEAN_VERSION until the XML serializer overwrites it through the Version setter
        /// with whatever the loaded file contains.
        /// </summary>
        private string version = BEAN_VERSION;

        private string host;                 // hostname of target server
        private int port;                    // port on target server
        private string oscUser;              // pridalor user name on target user
        private string symUserId;            // user id used to validate UC license
        private string password;             // user password
        private bool useWinauth;             //  Use Windows Authentication for CSTA
        private bool useSSO;                 // Use Single Sign-On
        private bool useHttps;              // Use secure transport for CSTA

        private string loginType;            // Login type
        private int appointmentGracePeriod;
        private int executionDelay;          // milliseconds between changing the configuration and presence polling
        private bool nameRecording;          // record name when entering audio conference
        private bool moderatedConference;    // all participants are moderators
        private bool oneClickConference;     // hide pin in invitations default
        private bool addWebConference;       // add web conference
        private bool addVideoConference;     // add video conference
        private bool usePresence;            // use presence state in communication
        private bool callOut;                // call participants for audio conference
        private bool callOutUserControllable;// call participants for audio conference : user can modify option
        private int defaultLcid;              // lang for invitations
        private List<int> invitationLcids;    // languages available in invitations

        private List<int> availableLanguages;

        private int dialOption;               // Dialing information : 0 Location, 1 CostCenter, 2 LocalAddress
        private List<string> licenses;

        /// <summary>
        /// Serialized like the other settings, so once set to true it stays true across restarts
        /// until something writes false.
        /// </summary>
        private bool dlsSaved;               // persist that we saved to DLS to avoid asking the user again.

        /// <summary>
        /// Parameterless constructor used by the XML serializer; fields absent from the file keep
        /// the values set here or the CLR defaults (0, false, null).
        /// </summary>
        public ConfigurationData()
        {
            CallOutUserControllable = DEFAULT_CALLOUT_USERCONTROLLABLE;
            dlsSaved = false;
        }

        /// <summary>
        /// Copy constructor. The list fields are shared with the source, not cloned, so editing
        /// InvitationLcids or Licenses on one instance changes both. Version and AvailableLanguages
        /// are not copied: version falls back to BEAN_VERSION and AvailableLanguages stays null.
        /// </summary>
        public ConfigurationData(ConfigurationData data)
        {
            host = data.host;
            port = data.port;
            oscUser = data.oscUser;
            symUserId = data.symUserId;
            loginType = data.loginType;
            password = data.password;
            useWinauth = data.useWinauth;
            useSSO = data.useSSO;
            useHttps = data.useHttps;
            executionDelay = data.executionDelay; ;
            nameRecording = data.nameRecording;
            oneClickConference = data.oneClickConference;
            addVideoConference = data.addVideoConference;
            addWebConference = data.addWebConference;
            usePresence = data.usePresence;
            moderatedConference = data.moderatedConference;
            loginType = data.loginType;
            defaultLcid = data.defaultLcid;
            invitationLcids = data.invitationLcids;
            callOut = data.callOut;
            callOutUserControllable = data.callOutUserControllable;
            licenses = data.licenses;
            dialOption = data.dialOption;
            appointmentGracePeriod = data.appointmentGracePeriod;
            dlsSaved = data.dlsSaved;
        }

        /**
         * Construct new ConfigurationData, filling in all parameters.
         */
        public ConfigurationData(string host,
            int port,
            string user,
            string symuser,
            string password,
            bool useWinauth,
            bool useSSO,
            bool useHttps,
            int delay,
            bool presence,
            bool nameRec,
            bool moderated,
            bool addVideo,
            bool oneClick,
            bool addWeb,
            int defaultLcid,
            List<int> invitationLcids,
            bool callOut,
            string loginType,
            List<string> licenses,
            bool bcallOutUserControllable,
            int dialOption)
        {
            this.host = host;
            this.port = port;
            this.oscUser = user;
            this.symUserId = symuser;
            // The stored password is always the encrypted form; DecryptedPassword reverses it.
            this.password = Cryptography.Encrypt(password);
            this.useWinauth = useWinauth;
            this.useSSO = useSSO;
            this.useHttps = useHttps;
            this.executionDelay = delay;
            this.nameRecording = nameRec;
            this.moderatedConference = moderated;
            this.oneClickConference = oneClick;
            this.addVideoConference = addVideo;
            this.addWebConference = addWeb;
            this.usePresence = presence;
            this.loginType = loginType;
            this.callOut = callOut;
            this.defaultLcid = defaultLcid;
            this.invitationLcids = invitationLcids;
            this.licenses = licenses;
            this.callOutUserControllable = bcallOutUserControllable;
            this.dialOption = dialOption;
            // The grace period has no parameter and always starts at
            // DEFAULT_APPOINTMENT_GRACEPERIOD (60000 ms).
            this.appointmentGracePeriod = DEFAULT_APPOINTMENT_GRACEPERIOD;
        }

        /**
         * Constructs a new ConfigurationData instance, populate with data and default values.
         */
        public ConfigurationData(string host, int port,
            string user, string password, bool useWinauth, bool useSSO, bool useHttps)
            : this(host, port, user, user, password, useWinauth, useSSO, useHttps, DEFAULT_DELAY,
             DEFAULT_USE_PRESENCE, DEFAULT_NAME_RECORDING, DEFAULT_MODERATED_CONFERENCE, DEFAULT_ADD_VIDEO_CONFERENCE, 
             DEFAULT_ONE_CLICK_CONFERENCE, DEFAULT_ADD_WEB_CONFERENCE, 0, null, DEFAULT_CALLOUT, "", null, DEFAULT_CALLOUT_USERCONTROLLABLE,
             DEFAULT_DIALOPTION_LOCATION)
        {
        }

        public bool DlsSaved
        {
            get { return dlsSaved; }
            set { dlsSaved = value; }
        }

        /**
         * The Version of this bean instance.
         */
        public String Version
        {
            get { return version; }
            set { version = value; }
        }

        /// <summary>
        /// Host server name
        /// </summary>
        public String Host
        {
            get { return host; }
            set { host = value; }
        }

        /// <summary>
        /// CSTA port
        /// </summary>
        public int Port
        {
            get { return port; }
            set { port = value; }
        }

        /// <summary>
        /// Pridalor useri d
        /// </summary>
        public String OscUser
        {
            get { return oscUser; }
            set { oscUser = value; }
        }

        /// <summary>
        /// True if user is using Windows authentication to access CSTA
        /// </summary>
        public bool UseWinAuth
        {
            get { return useWinauth; }
            set { useWinauth = value; }
        }

        public bool UseSSO
        {
            get { return useSSO; }
            set { useSSO = value; }
        }

        public bool UseHttps
        {
            get { return useHttps; }
            set { useHttps = value; }
        }

        /// <summary>
        /// Falls back to OscUser when no separate id is stored, so the getter can return a value
        /// even though the field is null or empty.
        /// </summary>
        public string SymUserId
        {
            get
            {
                if (string.IsNullOrEmpty(symUserId))
                {
                    return oscUser;
                }
                return symUserId;
            }
            set
            {
                symUserId = value;
            }
        }

        public string LoginType
        {
            get { return loginType; }
            set { loginType = value; }
        }

        /// <summary>
        /// Password of pridalor user
        /// </summary>
        public String Password
        {
            get { return password;  }
            set { password = value; }
        }

        public int AppointmentGracePeriod
        {
            get { return appointmentGracePeriod; }
            set { appointmentGracePeriod = value; }
        }

        /// <summary>
        /// milliseconds between changing the configuration and presence polling
        /// </summary>
        public int ExecutionDelay
        {
            get { return executionDelay; }
            set { executionDelay = value; }
        }

        /// <summary>
        /// Record name when entering audio conference
        /// </summary>
        public bool NameRecording
        {
            get { return nameRecording; }
            set { nameRecording = value; }
        }

        /// <summary>
        /// All participants are moderator
        /// </summary>
        public bool ModeratedConference
        {
            get { return moderatedConference; }
            set { moderatedConference= value; }
        }

        /// <summary>
        /// Add a video conference to invitation
        /// </summary>
        public bool AddVideoConference
        {
            get { return addVideoConference; }
            set { addVideoConference= value; }
        }

        /// <summary>
        /// hide pin in invitations
        /// </summary>
        public bool OneClickConference
        {
            get { return oneClickConference; }
            set { oneClickConference= value; }
        }

        /// <summary>
        /// Add a web conference to invitation
        /// </summary>
        public bool AddWebConference
        {
            get { return addWebConference; }
            set { addWebConference= value; }
        }

        /// <summary>
        /// Use presence state in communication
        /// </summary>
        public bool UsePresence
        {
            get { return usePresence; }
            set { usePresence= value; }
        }

        /// <summary>
        /// pridalor license
        /// </summary>
        public List<string> Licenses
        {
            get
            {
                return licenses;
            }
            set
            {
                licenses = value;
            }
        }

        /// <summary>
        /// Call participants of audio conference
        /// </summary>
        public bool CallOut
        {
            get { return callOut; }
            set { callOut= value; }
        }

        /// <summary>
        /// user can controll callOut
        /// </summary>
        public bool CallOutUserControllable
        {
            get { return callOutUserControllable; }
            set { callOutUserControllable = value; }
        }

        /// <summary>
        /// Language to use in invitations, see <see cref="InvitationLcids"/>
        /// </summary>
        public int DefaultLcid
        {
            get { return defaultLcid; }
            set { defaultLcid = value; }
        }

        /// <summary>
        /// Language to use in invitations
        /// </summary>
        public List<int> InvitationLcids
        {
            get { return invitationLcids; }
            set { invitationLcids = value; }
        }

        public List<int> AvailableLanguages
        {
            get { return availableLanguages; }
            set { availableLanguages = value; }
        }

        public int DialOption
        {
            get { return dialOption; }
            set { dialOption = value; }
        }
        /// <summary>
        /// Without a direct server connection this returns the fixed "bogus" placeholder instead of
        /// decrypting, which matches the placeholder readConfiguration puts in empty credentials.
        /// </summary>
        public string DecryptedPassword()
        {
            if (!PridaLor.Connector.ResolveConnector.Instance.DirectServerConnection)
                return "bogus";

            return Cryptography.Decrypt(this.Password);
        }

        /// <summary>
        /// Checks whether the passed configuration object contains enough data to be able to login to CSTA,
        /// so all 'plugin' tasks sould be avaialble after loading such a configuration
        /// </summary>
        /// <param name="data">Configuration data to test</param>
        /// <returns>true if the configuration has enough data</returns>
        public static bool HasCompleteNetworkInfo(ConfigurationData data)
        {
            if (data == null)
            {
                return false;
            }
            
            if (string.IsNullOrEmpty(data.Host))
            {
                return false;
            }

            if (data.Port < 1)
            {
                return false;
            }

            if (!data.UseSSO)
            {
                if (string.IsNullOrEmpty(data.OscUser))
                {
                    return false;
                }

                if (string.IsNullOrEmpty(data.DecryptedPassword()))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Apply the settings in the dictionary to the configuration instance
        /// </summary>
        /// <param name="data">configuration instance to be set</param>
        /// <param name="externalConfiguration">dictionary of key values pairs taken from external configuration on server</param>

        public static void SetFromExternalConfiguration(ConfigurationData data, Dictionary<string, byte[]> externalConfiguration)
        {
            if (externalConfiguration == null || externalConfiguration.Keys.Count == 0)
            {
                return;
            }

            var log = LogDispatcher.Instance;
            // GetProperty on the runtime type throws a NullReferenceException when data is null;
            // this check only runs after the early return for an empty dictionary.
            Type thisType = data.GetType();
            Type stringType = typeof(string);
            Type boolType = typeof(bool);
            Type intType = typeof(int);
            Type intListType = typeof(List<int>);

            foreach (string externalKey in externalConfiguration.Keys)
            {
                string localKey = externalKey;
                bool timeVariable = false;
                switch (externalKey)
                {
                    case "AudioConferenceRecordName":
                        localKey = "NameRecording";
                        break;
                    case "AudioConferenceModeratedConference":
                        localKey = "ModeratedConference";
                        break;
                    case "AudioConferenceDialoutDefault":
                        localKey = "CallOut";
                        break;
                    case "DefaultInformationDisplayed":
                        localKey = "DialOption";
                        break;
                    case "UsePresenceSynchronization":
                        localKey = "UsePresence";
                        break;
                    case "PresenceSynchronizationInterval":
                        localKey = "ExecutionDelay";
                        timeVariable = true;
                        break;
                    case "AppointmentGracePeriod":
                        timeVariable = true;
                        break;
                    case "UseDefaultConferencingOptions":
                        localKey = "OneClickConference";
                        break;
                    case "StandardLanguage":
                        localKey = "DefaultLcid";
                        break;
                    case "EnabledLanguages":
                        localKey = "InvitationLcids";
                        break;
                    default:
                        break;
                }
                PropertyInfo pi = thisType.GetProperty(localKey);
                if (pi == null)
                {
                    log.warning("plugin does not know this property: {0}", localKey);
                    continue;
                }
                byte[] externalValue = externalConfiguration[externalKey];
                if (externalValue == null)
                {
                    log.warning("skipping external property {0}. Value is null.", localKey);
                    continue;
                }

                Type targetPropType = pi.PropertyType;

                if (targetPropType == stringType)
                {
                    string value = Encoding.UTF8.GetString(externalValue);
                    pi.SetValue(data, value);
                    continue;
                }
                if (targetPropType == boolType)
                {
                    bool value;
                    string stringValue = Encoding.UTF8.GetString(externalValue);
                    // Accepts "true"/"false" and, failing that, any integer, where nonzero means
                    // true, e.g. "1" becomes true and "0" becomes false.
                    if (bool.TryParse(stringValue, out value))
                    {
                        pi.SetValue(data, value);
                        continue;
                    }
                    int dresult;
                    if (int.TryParse(stringValue, out dresult))
                    {
                        value = dresult != 0;
                        pi.SetValue(data, value);
                        continue;
                    }
                    log.error("cannot convert {0} to bool or int", stringValue);
                    continue;
                }
                if (targetPropType == intType)
                {
                    int targetIntValue;
                    string stringValue = Encoding.UTF8.GetString(externalValue);
                    if (int.TryParse(stringValue, out targetIntValue))
                    {
                        // The server sends these intervals in seconds and the properties hold
                        // milliseconds, e.g. "60" becomes 60000. A value above about 2147483
                        // overflows int when multiplied, since the code is unchecked.
                        if (timeVariable)
                        {
                            targetIntValue = targetIntValue * 1000;
                        }
                        pi.SetValue(data, targetIntValue);
                        continue;
                    }
                    log.error("cannot convert {0} to int", stringValue);
                    continue;
                }

                if (targetPropType == intListType)
                {
                    string fromBytes = Encoding.UTF8.GetString(externalValue);
                    // An empty string splits into one empty entry that fails to parse, so the
                    // property becomes an empty list after one error is logged.
                    string[] fromBytesArr = fromBytes.Split(new char[] { ',' });
                    List<int> targetIntList = new List<int>();
                    foreach (string fb in fromBytesArr)
                    {
                        int targetIntValue;
                        if (int.TryParse(fb, out targetIntValue))
                        {
                            targetIntList.Add(targetIntValue);
                        }
                        else
                        {
                            log.error("int list => cannot convert {0} to int", fb);
                        }
                    }
                    // The whole list is replaced, never merged, and entries that failed to parse
                    // are dropped.
                    pi.SetValue(data, targetIntList);
                    continue;
                }

            }
        }

        /// <summary>
        /// Load the values from local configuration to external, so it can be sent to HG
        /// </summary>
        /// <param name="data">Instance with configuration values</param>
        /// <returns></returns>
        public static Dictionary<string, byte[]> LocalConfigurationToExternal(ConfigurationData data)
        {
            if (data == null)
                return null;

            var log = LogDispatcher.Instance;

            Dictionary<string, byte[]> bytedata = new Dictionary<string, byte[]>();
            Type thisType = data.GetType();
            Type stringType = typeof(string);
            Type boolType = typeof(bool);
            Type intType = typeof(int);
            Type intListType = typeof(List<int>);

            foreach(PropertyInfo pi in thisType.GetProperties())
            {
                bool timeVariable = false;
                string remoteKey = pi.Name;
                switch (pi.Name)
                {
                    case "Licenses":
                    case "AvailableLanguages":
                        // These are never exported to the server.
                        continue;
                    case "NameRecording":
                        remoteKey = "AudioConferenceRecordName";
                        break;
                    case "ModeratedConference":
                        remoteKey = "AudioConferenceModeratedConference";
                        break;
                    case "CallOut":
                        remoteKey = "AudioConferenceDialoutDefault";
                        break;
                    case "AppointmentGracePeriod":
                        timeVariable = true;
                        break;
                    case "DialOption":
                        remoteKey = "DefaultInformationDisplayed";
                        break;
                    case "UsePresence":
                        remoteKey = "UsePresenceSynchronization";
                        break;
                    case "ExecutionDelay":
                        remoteKey = "PresenceSynchronizationInterval";
                        timeVariable = true;
                        break;
                    case "OneClickConference":
                        remoteKey = "UseDefaultConferencingOptions";
                        break;
                    case "DefaultLcid":
                        remoteKey = "StandardLanguage";
                        break;
                    case "InvitationLcids":
                        remoteKey = "EnabledLanguages";
                        break;
                    case "AddVideoConference":
                    case "AddWebConference":
                        // These keep their local property names as the remote keys.
                        break;
                    default:
                        continue;
                }

                Type vType = pi.PropertyType;
                if (vType == stringType)
                {
                    string value = pi.GetValue(data) as string;
                    // A null string property would throw here; none of the exported cases is a
                    // string.
                    byte[] externalValue = Encoding.UTF8.GetBytes(value);
                    bytedata[remoteKey] = externalValue;
                    continue;
                }
                if (vType == boolType)
                {
                    bool value;
                    string stringValue = pi.GetValue(data).ToString();
                    if (bool.TryParse(stringValue, out value))
                    {
                        // Booleans are sent as "1"/"0", which the import side reads back through
                        // its integer fallback.
                        stringValue = value ? "1" : "0";
                        byte[] externalValue = Encoding.UTF8.GetBytes(stringValue);
                        bytedata[remoteKey] = externalValue;
                        continue;
                    }
                    log.error("property {0} is not bool", pi.Name);
                    continue;
                }

                if (vType == intType)
                {
                    int value;
                    string stringValue = pi.GetValue(data).ToString();
                    if (int.TryParse(stringValue, out value))
                    {
                        if (timeVariable)
                        {
                            // Milliseconds to seconds with integer division, e.g. 60500 ms becomes
                            // "60", so values below 1000 become "0".
                            value = value / 1000;
                        }
                        stringValue = value.ToString();
                        byte[] externalValue = Encoding.UTF8.GetBytes(stringValue);
                        bytedata[remoteKey] = externalValue;
                        continue;
                    }
                    log.error("property {0} is not int", pi.Name);
                    continue;
                }
                if (vType == intListType)
                {
                    List<int> integers = pi.GetValue(data) as List<int>;
                    // A null list is logged and left out of the result rather than sent as empty.
                    if (integers == null)
                    {
                        log.error("property {0} is not List<int>");
                        continue;
                    }
                    string value = string.Empty;
                    // Joined with commas and no spaces, e.g. [1033,1031] becomes "1033,1031"; an
                    // empty list sends an empty string.
                    foreach (int i in integers)
                    {
                        if (value.Length > 0)
                            value = value + ",";
                        value = value + i.ToString();
                    }

                    byte[] externalValue = Encoding.UTF8.GetBytes(value);
                    bytedata[remoteKey] = externalValue;
                    continue;
                }

            }
            return bytedata;
        }

        /// <summary>
        /// The password is masked, never printed.
        /// </summary>
        public override string ToString()
        {
            return "ConfigurationData : version=" + displayNullValues(version) +
                " dlsSaved=" + dlsSaved.ToString() +
                " host=" + displayNullValues(host) +
                " port=" + port.ToString() +
                " userID=" + displayNullValues(oscUser) +
                " symUserId=" + displayNullValues(symUserId) +
                " loginType=" + displayNullValues(this.LoginType) +
                " password=" + (string.IsNullOrEmpty(password) ? "null or empty" : "******") +
                " useWinAuth=" + useWinauth +
                " useSSO=" + useSSO +
                " useHttps=" + useHttps +
                " executionDelay=" + executionDelay +
                " nameRecording=" + nameRecording +
                " moderatedConference=" + moderatedConference +
                " addVideoConference=" + addVideoConference +
                " oneClickConference=" + oneClickConference +
                " addWebConference=" + addWebConference +
                " usePresence=" + usePresence +
                " defaultLcid=" + defaultLcid +
                " callOut=" + callOut +
                " logintype=" + displayNullValues(oscUser) +
                " dialOption=" + dialOption+
                " appointmentGracePeriod=" + appointmentGracePeriod;

        }
        private string displayNullValues(string value)
        {
            return (value != null) ? value : "null";
        }
    }
}
