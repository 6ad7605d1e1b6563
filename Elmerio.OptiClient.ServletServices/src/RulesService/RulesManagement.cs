/*
 * Implements the rules-management interface on top of the servlet connector. Each call fetches the
 * rule or user connector from the ServletConnectorService again and converts between the
 * connector's proto types and the service-layer rule and forwarding types. The rule book is read
 * anew for each query, so nothing about profiles is cached; only the user-profile plugin lookup is
 * kept. Almost every public method catches all exceptions, reports them only while tracing is
 * active, and returns null, an empty array or nothing. Profile listing hides two reserved rule
 * sets unless they hold rule cards and the reported web client version is at least 9.4.
 */
using Elmerio.OptiClient.ServletServices.ServletConnector;
using Elmerio.OptiClient.ServletServices.Provider;
using Siemens.Collections;
using Siemens.Collections.Generic;
using Siemens.OptiClient.Base.UserProfiles;

namespace Elmerio.OptiClient.ServletServices.RulesService
{
	/// <summary>
	/// This class provides access to all methods for getting and setting rules and forwarding information.
	/// </summary>
	class RulesManagement : Siemens.Symphonia.Services.RulesService.IRulesManagement
	{
        #region Private Members		
		/// <summary>
		/// Reserved profile names; GetAllProfiles lists a profile with either name only under the
		/// extra conditions checked there.
		/// </summary>
		private const string SMARTCLIENTRULES = "SmartClient rules";
        private const string DEFAULTRULESET = "_$_DefaultRuleSet";	
        /// <summary>
        /// Sentinel id for SetProfile that deactivates every profile instead of naming one.
        /// </summary>
        private const string DEACTIVATE = "DEACTIVATE";
        private Trace Trace = new Trace("RUMNG");
        private ServletConnectorService _servletConnectorService = null;
        /// <summary>
        /// Plain flag behind Connected; RulesService sets it, and nothing in this class reads it.
        /// </summary>
        private bool _connected = false;
        /// <summary>
        /// Filled lazily by userProfiles from the plugin manager.
        /// </summary>
        private IUserProfiles _userProfiles = null;
        #endregion

        #region constructor
        /// <summary>
        /// Only stores the connector service; connectors are looked up later, on each call, through
        /// the properties below.
        /// </summary>
        internal RulesManagement(ServletConnectorService servletConnectorService)
		{
           if(Trace.Active) Trace.TWE("UserServiceManagement cctor");
           _servletConnectorService = servletConnectorService;
           if(Trace.Active) Trace.TWL("UserServiceManagement cctor");
		}
		#endregion

        #region public properties

        /// <summary>
        /// Plain flag behind Connected; it does not check the connector.
        /// </summary>
        public bool Connected
        {
            get { return _connected; }
            set { _connected = value; }
        } 
 
        #endregion

        #region internal properties
        /// <summary>
        /// Looked up on every access, so a connector the service replaces or drops is seen on the
        /// next call; null if the service itself is null.
        /// </summary>
        internal global::ServletConnector.net.pridalor.clientapi.ServletConnector.IRulesConnector RulesConnector
        {
            get
            {
                if (_servletConnectorService != null)
                {
                    return _servletConnectorService.RulesConnector;
                }
                return null;
            }
        }

        /// <summary>
        /// Also used by SetUpdateExtendedSettings, even though that method tests RulesConnector,
        /// not this property, before calling it.
        /// </summary>
        internal global::ServletConnector.net.pridalor.clientapi.ServletConnector.IUserConnector UserConnector
        {
            get
            {
                if (_servletConnectorService != null)
                {
                    return _servletConnectorService.UserConnector;
                }
                return null;
            }
        }

        /// <summary>
        /// Cached only once the lookup returns non-null; a null result is looked up again on the
        /// next access.
        /// </summary>
        internal IUserProfiles userProfiles
        {
            get
            {
                if (_userProfiles == null)
                {
                    _userProfiles = (IUserProfiles)Siemens.OptiClient.Plugins.PluginManager.GetService(typeof(IUserProfiles));
                }
                return _userProfiles;
            }
        }
        
        #endregion

        #region public methods

        /// <summary>
        /// The user argument is not used; the active profile comes from the connector's rule book
        /// alone. It returns null when there is no connector, no active profile or any failure.
        /// </summary>
        public Siemens.Symphonia.Services.RulesWebService.RuleSetRefRC GetActiveRuleSet(Siemens.Symphonia.Services.RulesWebService.RulesUserRC user)
        {
     
            if(Trace.Active)Trace.TWE("GetActiveRuleSet");
            Siemens.Symphonia.Services.RulesWebService.RuleSetRefRC activeRuleSetRef = null;

            try
            {
                if (RulesConnector != null)
                {
                    global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.RuleBook ruleBook = RulesConnector.GetRuleBook();

                    // The loop does not stop at the first match, so if several profiles are marked
                    // active, the last one in the book wins.
                    foreach (global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.RuleProfile ruleProfile in ruleBook.Profiles)
                    {
                        if (ruleProfile.Active == true)
                        {
                            activeRuleSetRef = CreateRuleSet(ruleProfile);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // A null rule book or a failing connector call ends here, and the caller sees the
                // same null as when no profile is active.
                activeRuleSetRef = null;
                if (Trace.Active)
                    Siemens.Diagnostics.Failure.DoException(ex);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("GetActiveRuleSet", activeRuleSetRef);
            }
            return activeRuleSetRef;
        }

        /// <summary>
        /// Returns null when the connector is absent. GetActiveRuleSet already turns its own
        /// failures into a null reference, so the wrapped result then holds a null rule set rather
        /// than an exception.
        /// </summary>
        public Siemens.Symphonia.Services.RulesService.GetActiveRuleSetResultArgs GetActiveRuleSetEx(Siemens.Symphonia.Services.RulesWebService.RulesUserRC user)
        {
            if(Trace.Active)Trace.TWE("GetActiveRuleSetEx");
            Siemens.Symphonia.Services.RulesService.GetActiveRuleSetResultArgs getActiveRuleSetResultArgs = null;


            try
            {
                if (RulesConnector != null)
                {
                    Siemens.Symphonia.Services.RulesWebService.RuleSetRefRC activeRuleSetRef = GetActiveRuleSet(user);
                    getActiveRuleSetResultArgs = new Siemens.Symphonia.Services.RulesService.GetActiveRuleSetResultArgs(activeRuleSetRef);
                }
            }
            catch(System.Exception ex)
            {
                getActiveRuleSetResultArgs = new Siemens.Symphonia.Services.RulesService.GetActiveRuleSetResultArgs(ex);
                if (Trace.Active)
                    Siemens.Diagnostics.Failure.DoException(ex);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("GetActiveRuleSetEx");
            }
            return getActiveRuleSetResultArgs;
        }

        public Siemens.Symphonia.Services.ServiceResultArgs SetActiveRuleSet(Siemens.Symphonia.Services.RulesWebService.RulesUserRC user, Siemens.Symphonia.Services.RulesWebService.RuleSetRefRC activeRuleSetRef)
        {
            if(Trace.Active)Trace.TWL("SetActiveRuleSet");
            throw new System.NotImplementedException();
        }

        /// <summary>
        /// Starts from an empty array, so a missing connector or any exception during the read
        /// returns zero entries, never null, and any partly built list is dropped.
        /// </summary>
        public Siemens.Symphonia.Services.RulesWebService.RuleSetRefRC[] GetAllRuleSetsRC(Siemens.Symphonia.Services.RulesWebService.RulesUserRC user)
        {
            if(Trace.Active)Trace.TWE("GetAllRuleSetsRC");
            Siemens.Symphonia.Services.RulesWebService.RuleSetRefRC[] ruleSetRefRCArray = new Siemens.Symphonia.Services.RulesWebService.RuleSetRefRC[0];
            try
            {

                if (RulesConnector != null)
                {
                    global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.RuleBook ruleBook = RulesConnector.GetRuleBook();
                    List<Siemens.Symphonia.Services.RulesWebService.RuleSetRefRC> ruleSetRefRCList = new List<Siemens.Symphonia.Services.RulesWebService.RuleSetRefRC>();

                    foreach (global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.RuleProfile ruleProfile in ruleBook.Profiles)
                    {
                        ruleSetRefRCList.Add(CreateRuleSet(ruleProfile));
                    }

                    ruleSetRefRCArray = ruleSetRefRCList.ToArray();
                }
            }
            catch(System.Exception ex)
            {
                if (Trace.Active)
                    Siemens.Diagnostics.Failure.DoException(ex);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("GetAllRuleSetsRC");
            }
            return ruleSetRefRCArray;

        }


        /// <summary>
        /// Writes the three forwarding targets as key/value entries of the extended configuration.
        /// A null settings object or null forward item throws inside the try and is only traced.
        /// </summary>
        public void SetUpdateExtendedSettings(Siemens.Symphonia.Services.RulesService.ForwardingSettings forwardingSettings)
        {
            if (Trace.Active) Trace.TWE("SetUpdateExtendedSettings",""); 

            try
            {
                if (RulesConnector != null)
                {
                    global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ExtendedConfiguration.ConfigEntry forwardOnBusyConfigEntry = new global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ExtendedConfiguration.ConfigEntry();
                    forwardOnBusyConfigEntry.Key = "forwardOnBusy";
                    // Example: ContactId "42" and Address "100" give "_contactId:42_address:100";
                    // a null part concatenates as an empty string.
                    forwardOnBusyConfigEntry.Value = "_contactId:" + forwardingSettings.ForwardOnBusy.ContactId + ("_address:") + forwardingSettings.ForwardOnBusy.Address;

                    global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ExtendedConfiguration.ConfigEntry forwardAfterTimeConfigEntry = new global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ExtendedConfiguration.ConfigEntry();
                    forwardAfterTimeConfigEntry.Key = "forwardAfterTime";
                    forwardAfterTimeConfigEntry.Value = "_contactId:" + forwardingSettings.ForwardAfterTime.ContactId + ("_address:") + forwardingSettings.ForwardAfterTime.Address;

                    global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ExtendedConfiguration.ConfigEntry forwardUnConditionallyConfigEntry = new global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ExtendedConfiguration.ConfigEntry();
                    forwardUnConditionallyConfigEntry.Key = "forwardUnconditionally";
                    forwardUnConditionallyConfigEntry.Value = "_contactId:" + forwardingSettings.ForwardUnconditionally.ContactId + ("_address:") + forwardingSettings.ForwardUnconditionally.Address;


                    global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ExtendedConfiguration extendedConfiguration = new global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ExtendedConfiguration();

                    extendedConfiguration.ConfigEntries = new global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ExtendedConfiguration.ConfigEntry[3]{forwardOnBusyConfigEntry,forwardAfterTimeConfigEntry,forwardUnConditionallyConfigEntry};

                    // Sent through UserConnector, which is not null-checked; a null here raises an
                    // exception that the catch below only traces.
                    UserConnector.UpdateExtendedSettings(extendedConfiguration);

                }
                else
                {
                    if (Trace.Active) Trace.TW("SetSimpleForwardingSettings: RulesConnector connector IS NULL.");
                }
            }
            catch (System.Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("SetSimpleForwardingSettings"); 
            }
        }


        /// <summary>
        /// Copies the activation flag and all three forward items field by field into the
        /// connector's proto settings and sends them in one update.
        /// </summary>
        public void SetSimpleForwardingSettings(Siemens.Symphonia.Services.RulesService.ForwardingSettings forwardingSettings)
        {
            if (Trace.Active) Trace.TWE("SetSimpleForwardingSettings", "");

            try
            {
                if (RulesConnector != null)
                {
                    
                    global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ForwardingSettings protoForwardingSettings = new global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ForwardingSettings();
                    protoForwardingSettings.ForwardingActivated = forwardingSettings.ForwardingActivated;


                    global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ForwardItem forwardOnBusy = new global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ForwardItem();
                    forwardOnBusy.ContactId = forwardingSettings.ForwardOnBusy.ContactId;
                    forwardOnBusy.Address = forwardingSettings.ForwardOnBusy.Address;
                    protoForwardingSettings.ForwardOnBusy = forwardOnBusy;

                    global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ForwardItem forwardAfterTime = new global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ForwardItem();
                    forwardAfterTime.ContactId = forwardingSettings.ForwardAfterTime.ContactId;
                    forwardAfterTime.Address = forwardingSettings.ForwardAfterTime.Address;
                    protoForwardingSettings.ForwardAfterTime = forwardAfterTime;

                    global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ForwardItem forwardUnconditionally = new global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ForwardItem();
                    forwardUnconditionally.ContactId = forwardingSettings.ForwardUnconditionally.ContactId;
                    forwardUnconditionally.Address = forwardingSettings.ForwardUnconditionally.Address;
                    protoForwardingSettings.ForwardUnconditionally = forwardUnconditionally;

                    RulesConnector.UpdateSimpleForwardingSettings(protoForwardingSettings);
                }
                else
                {
                    if (Trace.Active) Trace.TW("SetSimpleForwardingSettings: RulesConnector connector IS NULL.");
                }
            }
            catch (System.Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("SetSimpleForwardingSettings"); 
            }
        }

        /// <summary>
        /// Returns null when the connector is absent or anything fails, for example a null proto
        /// object or sub-object, so callers must handle null.
        /// </summary>
        public Siemens.Symphonia.Services.RulesService.ForwardingSettings GetForwardingSettings()
        {
            if (Trace.Active) Trace.TWE("GetForwardingSettings");

            try
            {
                if (RulesConnector != null)
                {
                    global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.ForwardingSettings protoForwardingSettings = RulesConnector.GetSimpleForwardingSettings();

                    // A forward item the server leaves out becomes an item with two empty strings
                    // instead of null.
                    Siemens.Symphonia.Services.RulesService.ForwardItem forwardOnBusy = new Siemens.Symphonia.Services.RulesService.ForwardItem("", "");

                    if(protoForwardingSettings.ForwardOnBusy != null)
                    {
                        // The service-layer constructor takes Address first and ContactId second,
                        // the reverse of the order used when writing.
                        forwardOnBusy = new Siemens.Symphonia.Services.RulesService.ForwardItem(protoForwardingSettings.ForwardOnBusy.Address, protoForwardingSettings.ForwardOnBusy.ContactId);
                    }

                    Siemens.Symphonia.Services.RulesService.ForwardItem forwardAfterTime = new Siemens.Symphonia.Services.RulesService.ForwardItem("", "");

                    if (protoForwardingSettings.ForwardAfterTime != null)
                    {
                        forwardAfterTime = new Siemens.Symphonia.Services.RulesService.ForwardItem(protoForwardingSettings.ForwardAfterTime.Address, protoForwardingSettings.ForwardAfterTime.ContactId);
                    }

                    Siemens.Symphonia.Services.RulesService.ForwardItem forwardUnconditionally = new Siemens.Symphonia.Services.RulesService.ForwardItem("", "");

                    if (protoForwardingSettings.ForwardUnconditionally != null)
                    {
                        forwardUnconditionally = new Siemens.Symphonia.Services.RulesService.ForwardItem(protoForwardingSettings.ForwardUnconditionally.Address, protoForwardingSettings.ForwardUnconditionally.ContactId);
                    }

                    // The ForwardingActivated value must be present; reading it otherwise throws
                    // and the method ends up returning null.
                    Siemens.Symphonia.Services.RulesService.ForwardingSettings forwardingSettings = new Siemens.Symphonia.Services.RulesService.ForwardingSettings(protoForwardingSettings.ForwardingActivated.Value,forwardOnBusy,forwardAfterTime,forwardUnconditionally);

                    return forwardingSettings;
                }
                else
                {
                    if (Trace.Active) Trace.TW("GetForwardingSettings: RulesConnector connector IS NULL.");
                }
            }
            catch (System.Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("GetForwardingSettings"); 
            }
            return null;
        }

        /// <summary>
        /// Needs no rules connector: the number comes from the connector's current user and is
        /// returned only when that user and its State are both non-null.
        /// </summary>
        public string GetVoiceMailNumber()
        {
            if (Trace.Active) Trace.TWE("GetVoiceMailNumber");

            try
            {
                global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.User currentUser = _servletConnectorService.GetUser();

                if (currentUser != null && currentUser.State != null)
                {
                    return currentUser.VoiceMailNumber;
                }
                   
            }
            catch (System.Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("GetVoiceMailNumber"); 
            }
            return null;
        }

        /// <summary>
        /// Returns null, not an empty list, when the connector is absent or anything fails; each
        /// profile's Active value must be present or the whole call fails.
        /// </summary>
        public System.Collections.Generic.List<Siemens.Symphonia.Services.RulesService.RuleProfileArgs> GetAllProfiles()
        {
            if (Trace.Active) Trace.TWE("GetAllProfiles");

            try
            {
                if (RulesConnector != null)
                {
                    global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.RuleBook ruleBook = RulesConnector.GetRuleBook();

                    System.Collections.Generic.List<Siemens.Symphonia.Services.RulesService.RuleProfileArgs> profileList = new System.Collections.Generic.List<Siemens.Symphonia.Services.RulesService.RuleProfileArgs>();

                    foreach (global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.RuleProfile profile in ruleBook.Profiles)
                    {

                        Siemens.Symphonia.Services.RulesService.RuleProfileArgs ruleProfileArgs = new Siemens.Symphonia.Services.RulesService.RuleProfileArgs(profile.Id, profile.Active.Value, profile.Name);
                        // Ordinary profiles are always listed; only the two reserved names go
                        // through the extra checks below.
                        if ((ruleProfileArgs.Name != SMARTCLIENTRULES) && (ruleProfileArgs.Name != DEFAULTRULESET))
                        {
                            profileList.Add(ruleProfileArgs);
                        }
                        else //Add Smart Client Rules for newer Web Clients
                        {
                            // A reserved profile with no rule cards is never listed, whatever the
                            // client version.
                            if(profile.RuleCards != null && profile.RuleCards.Length > 0) //if there are Rules
                            {
                                // Runs the version check once for each qualifying reserved
                                // profile, which may be once or twice per call.
                                if (IsNewWebClientOrHigher()) //version check for web client
                                {
                                    profileList.Add(ruleProfileArgs);
                                }
                            }
                        }
                    }
                    return profileList;
                }
                else
                {
                    if (Trace.Active) Trace.TW("GetAllProfiles: RulesConnector connector IS NULL.");
                }
            }
            catch (System.Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("GetAllProfiles"); 
            }
            return null;
        }

        /// <summary>
        /// This method checks if the web client version is 9.4 or higher
        /// This is the minimum required web client version to support the rules activation
        /// </summary>
        /// <returns>Is the web client version 9.4+?</returns>
        private bool IsNewWebClientOrHigher()
        {
            if (Trace.Active) Trace.TWE("IsNewWebClientOrHigher");

            // The user-profile plugin must be registered; if userProfiles returns null, this call
            // throws and the exception reaches the caller.
            string webClientVersion = userProfiles.GetWebClientVersion();
            int minNewWebClientVersion = 94;

            // Example: "V9.4-123" becomes "9.4-" after skipping the first character and taking
            // four, then "9.4", then "94", which passes; "V10.1" becomes "10.1" and then "101",
            // which also passes.
            if (!string.IsNullOrEmpty(webClientVersion))
            {
                try
                {
                    Trace.TW("Web Client Version: " + webClientVersion);

                    //get the version number w/o any build number
                    webClientVersion = webClientVersion.Substring(1,4);
                    string[] splitVersion = webClientVersion.Split(new char[] { '-' });
                    webClientVersion = splitVersion[0];

                    //now get the major and minor version number
                    string[] newSplitVersion = webClientVersion.Split(new char[] { '.' });
                    // Major and minor digits are joined as text, not weighted; a version with no
                    // dot, or one shorter than five characters, throws and ends up returning
                    // false.
                    int number = int.Parse(newSplitVersion[0]+ newSplitVersion[1]);

                    if (number >= minNewWebClientVersion)
                    {
                        if (Trace.Active) Trace.TWE("IsNewWebClientOrHigher - true");
                        return true;
                    }
                }
                catch (System.Exception ex)
                {
                    Trace.TW("IsNewWebClientOrHigher - Exception: " + ex.Message);
                }
            }
            if (Trace.Active) Trace.TWE("IsNewWebClientOrHigher- false");
            return false;
        }

        /// <summary>
        /// With a real id, every profile whose Id matches is activated in book order; an id that
        /// matches nothing does nothing and reports no error.
        /// </summary>
        public void SetProfile(string id)
        {
            if (Trace.Active) Trace.TWE("SetProfile","Not implemented");

            try
            {
                if (RulesConnector != null)
                {
                    // Exact, case-sensitive match against the sentinel; activating with null is
                    // how the connector is asked to clear the active profile.
                    if (id == DEACTIVATE)
                    {
                        RulesConnector.ActivateRuleProfile(null);
                    }
                    else
                    {
                        global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.RuleBook ruleBook = RulesConnector.GetRuleBook();

                        System.Collections.Generic.List<Siemens.Symphonia.Services.RulesService.RuleProfileArgs> profileList = new System.Collections.Generic.List<Siemens.Symphonia.Services.RulesService.RuleProfileArgs>();

                        foreach (global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.RuleProfile profile in ruleBook.Profiles)
                        {
                            if (profile.Id == id)
                            {
                                RulesConnector.ActivateRuleProfile(profile);
                            }
                        }
                    }
                }
                else
                {
                    if (Trace.Active) Trace.TW("GetAllProfiles: RulesConnector connector IS NULL.");
                }
            }
            catch (System.Exception ex)
            {
                if (Trace.Active) Trace.DoException(ex);
            }
            finally
            {
                if (Trace.Active) Trace.TWL("GetAllProfiles"); 
            }
        }

        #endregion

        #region private and protected methods

        /// <summary>
        /// Copies only Id and Name into the reference; the active flag and the rule cards are not
        /// carried over.
        /// </summary>
        private Siemens.Symphonia.Services.RulesWebService.RuleSetRefRC CreateRuleSet(global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.RuleProfile ruleProfile)
        {
            Siemens.Symphonia.Services.RulesWebService.RuleSetRefRC ruleSetRefRC = new Siemens.Symphonia.Services.RulesWebService.RuleSetRefRC();

            ruleSetRefRC.id = ruleProfile.Id;
            ruleSetRefRC.displayName = ruleProfile.Name;

            return ruleSetRefRC;
        }
       
        #endregion

    

    }
}
