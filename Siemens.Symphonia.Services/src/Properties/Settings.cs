#pragma warning disable 1591

namespace Siemens.Symphonia.Services.Properties {
    
    
    /// <summary>
    /// Internal and sealed, so only code in this assembly can use it and nothing can derive from
    /// it. An instance created with new elsewhere would be a separate object, outside the
    /// synchronized wrapper that Default hands out.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "15.5.0.0")]
    internal sealed class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        /// <summary>
        /// Synchronized wraps the new instance so that access through it is serialized by a lock.
        /// Default can therefore be read from several threads at once, and because the initializer
        /// runs once per application domain, all callers share this one object.
        /// </summary>
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
        
        /// <summary>
        /// Returns the shared wrapper rather than creating anything, so values loaded through it
        /// are loaded once and then shared by every caller.
        /// </summary>
        public static Settings Default {
            get {
                return defaultInstance;
            }
        }
        
        /// <summary>
        /// Application scope makes this value read-only at run time, which is why the property has
        /// only a getter. It is read from the applicationSettings section of the configuration
        /// file, and the default string is used only when that file has no entry with this
        /// property's name.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:4708/com/siemens/symphonia/logon/generated/interf/Logon")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Siemens_OptiClient_Symphonia_Service_LogonService_Logon_Service {
            get {
                // The indexer finds the setting by name, so this key must match the property name
                // character for character. A mismatch makes the first read throw
                // SettingsPropertyNotFoundException instead of returning the default.
                return ((string)(this["Siemens_OptiClient_Symphonia_Service_LogonService_Logon_Service"]));
            }
        }
        
        /// <summary>
        /// Its default address is the same as the one on the RemoteDiscoveryWebService2 setting
        /// further down. They are still two separate keys, so overriding one in the configuration
        /// file leaves the other at its own value.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:4708/com/siemens/symphonia/clientproxy/RemoteDiscovery")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Siemens_Symphonia_Services_Servive_RemoteDiscoveryWebService_Discovery_Service {
            get {
                // The cast to string holds because the setting's type comes from this property's
                // declared type, so the stored value is always a string or null.
                return ((string)(this["Siemens_Symphonia_Services_Servive_RemoteDiscoveryWebService_Discovery_Service"]));
            }
        }
        
        /// <summary>
        /// The WebServiceUrl special-setting marker tags this value as a web service address.
        /// Beyond that tag, it is an ordinary application-scoped string setting.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:4708/com/siemens/symphonia/spnegoiae/generated/interf/SpnegoIae")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Siemens_Symphonia_Services_Service_SpnegoWebService_SpnegoIae_Service {
            get {
                return ((string)(this["Siemens_Symphonia_Services_Service_SpnegoWebService_SpnegoIae_Service"]));
            }
        }
        
        /// <summary>
        /// The default address is split across two literals with plus. Attribute arguments must be
        /// compile-time constants, and the compiler joins constant strings, so the attribute sees
        /// one unbroken address.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:4708/com/siemens/symphonia/authnauthority/generated/interf/Aut" +
            "henticationAuthority")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Siemens_Symphonia_Services_Servive_AuthenticationAuthorityWebServie_AuthenticationAuthority_Service {
            get {
                // The key is also built from joined literals. After joining it equals the property
                // name exactly as spelled, so renaming the property without changing this string,
                // or the reverse, breaks the lookup.
                return ((string)(this["Siemens_Symphonia_Services_Servive_AuthenticationAuthorityWebServie_AuthenticationAu" +
                        "thority_Service"]));
            }
        }
        
        /// <summary>
        /// This one shares its default with the first discovery setting above. It has its own key,
        /// so the configuration file can point the two at different hosts.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:4708/com/siemens/symphonia/clientproxy/RemoteDiscovery")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Siemens_Symphonia_Services_Service_RemoteDiscoveryWebService2_RemoteDiscovery_Service {
            get {
                // The split key joins to the property name. This is the same key the configuration
                // file entry must use for this setting.
                return ((string)(this["Siemens_Symphonia_Services_Service_RemoteDiscoveryWebService2_RemoteDiscovery_Serv" +
                        "ice"]));
            }
        }
        
        /// <summary>
        /// If the configuration file has an entry for this name, that entry replaces the whole
        /// default address, host and port included; only the text of the entry matters.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:4708/com/siemens/symphonia/passphraselogin/generated/interf/Pa" +
            "ssphraseLogin")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Siemens_Symphonia_Services_Service_PassphraseLoginWebService_PassphraseLogin_Service {
            get {
                return ((string)(this["Siemens_Symphonia_Services_Service_PassphraseLoginWebService_PassphraseLogin_Servi" +
                        "ce"]));
            }
        }
        
        /// <summary>
        /// The default path is split mid-segment across two literals. Only the joined result
        /// matters, so an edit to the address must keep the two halves consistent.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:4708/com/siemens/symphonia/bcom/addresstranslatorsvc/generated" +
            "/interf/AddressTranslator")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Siemens_Symphonia_Services_Service_AddressTranslatorWebService_AddressTranslator_Service {
            get {
                // The key is split just before its final segment. The joined string must still
                // match the property name on the line above it.
                return ((string)(this["Siemens_Symphonia_Services_Service_AddressTranslatorWebService_AddressTranslator_" +
                        "Service"]));
            }
        }
        
        /// <summary>
        /// Application-scoped values like this one are not written back by Save on the settings
        /// object; the address can only be changed by editing the configuration file.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:4708/com/siemens/symphonia/presencetarget/generated/interf/Pre" +
            "senceTarget")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Siemens_Symphonia_Services_Service_PresenceTargetWebService_PresenceTarget_Service {
            get {
                return ((string)(this["Siemens_Symphonia_Services_Service_PresenceTargetWebService_PresenceTarget_Servic" +
                        "e"]));
            }
        }
        
        /// <summary>
        /// The contact service and the contact configuration setting below have defaults that
        /// differ only in their final path segment. Each has its own key, so they can be redirected
        /// independently.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:4708/com/siemens/symphonia/contactservice/generated/interf/Con" +
            "tactservice")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Siemens_Symphonia_Services_Service_ContactWebService_Contactservice_Service {
            get {
                return ((string)(this["Siemens_Symphonia_Services_Service_ContactWebService_Contactservice_Service"]));
            }
        }
        
        /// <summary>
        /// The property name and the key repeat the service name in two forms. Both must stay
        /// identical to each other for the indexer lookup to succeed.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:4708/com/siemens/symphonia/contactservice/generated/interf/Con" +
            "tactserviceConfiguration")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Siemens_Symphonia_Services_Service_ContactConfigurationWebService_ContactserviceConfiguration_Service {
            get {
                return ((string)(this["Siemens_Symphonia_Services_Service_ContactConfigurationWebService_ContactserviceC" +
                        "onfiguration_Service"]));
            }
        }
        
        /// <summary>
        /// This follows the same pattern as the settings above: an application-scoped, read-only
        /// string with a local-machine default, looked up by its own property name.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:4708/com/siemens/symphonia/rules/generated/interf/RichClientRu" +
            "les")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Siemens_Symphonia_Services_Service_RulesWebService_RichClientRules_Service {
            get {
                return ((string)(this["Siemens_Symphonia_Services_Service_RulesWebService_RichClientRules_Service"]));
            }
        }
        
        /// <summary>
        /// The default is split mid-word across two literals. The compiler joins them into one
        /// constant before the attribute is applied.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:4708/com/siemens/symphonia/tmw/generated/interf/TellMeWhenServ" +
            "ice")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Siemens_Symphonia_Services_Service_TellMeWhenWebService_TellMeWhenService_Service {
            get {
                return ((string)(this["Siemens_Symphonia_Services_Service_TellMeWhenWebService_TellMeWhenService_Service" +
                        ""]));
            }
        }
        
        /// <summary>
        /// The value is read through the shared synchronized instance when accessed via Default, so
        /// concurrent readers get the same loaded value.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:4708/com/siemens/symphonia/userpreferences/generated/interf/Us" +
            "erPreferences")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Siemens_Symphonia_Services_Service_UserPreferencesWebService_UserPreferences_Service {
            get {
                return ((string)(this["Siemens_Symphonia_Services_Service_UserPreferencesWebService_UserPreferences_Servi" +
                        "ce"]));
            }
        }
        
        /// <summary>
        /// The default path segment and the property name use different capitalization. Only the
        /// property name matters for the lookup, and only the default string matters for the
        /// address.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:4708/com/siemens/symphonia/journalfacade/generated/interf/Jour" +
            "nalfacade")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Siemens_Symphonia_Services_Service_JournalFacadeWebService_Journalfacade_Service {
            get {
                return ((string)(this["Siemens_Symphonia_Services_Service_JournalFacadeWebService_Journalfacade_Service"]));
            }
        }
        
        /// <summary>
        /// The property name refers to a domain license service, while the default points at a
        /// different service path. Code that reads this setting gets whatever address the
        /// configuration or the default supplies, regardless of the name.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:4708/com/siemens/symphonia/domainsoapwrapper/generated/interf/" +
            "DomainSoapWrapper")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Siemens_Symphonia_Services_Service_DomainLicenseWebService_DomainSoapWrapper_Service {
            get {
                return ((string)(this["Siemens_Symphonia_Services_Service_DomainLicenseWebService_DomainSoapWrapper_Serv" +
                        "ice"]));
            }
        }
        
        /// <summary>
        /// The default ends in a versioned service name, and the property name carries the same
        /// suffix. A configuration entry must use the full property name, suffix included.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:4708/com/siemens/symphonia/licensegranting/generated/interf/L" +
            "icenseGranting2")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Siemens_Symphonia_Services_Service_LicenseGrantingWebService_LicenseGranting2_Service {
            get {
                return ((string)(this["Siemens_Symphonia_Services_Service_LicenseGrantingWebService_LicenseGranting2_Serv" +
                        "ice"]));
            }
        }
        
        /// <summary>
        /// This and the Presence31 setting below are distinct keys with distinct default paths.
        /// Code picks a presence endpoint by choosing which of the two properties it reads.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:4708/com/siemens/symphonia/presence/generated/interf/Presence" +
            "")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Siemens_Symphonia_Services_Service_PresenceWebService_Presence_Service {
            get {
                return ((string)(this["Siemens_Symphonia_Services_Service_PresenceWebService_Presence_Service"]));
            }
        }
        
        /// <summary>
        /// The default differs from the plain presence setting only in one path segment. Overriding
        /// either one in configuration does not affect the other.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:4708/com/siemens/symphonia/presence31/generated/interf/Presenc" +
            "e")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Siemens_Symphonia_Services_Service_PresenceWebService31_Presence_Service {
            get {
                return ((string)(this["Siemens_Symphonia_Services_Service_PresenceWebService31_Presence_Service"]));
            }
        }
        
        /// <summary>
        /// The user service address is resolved like the other settings here: a configuration entry
        /// wins, otherwise this default applies.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:4708/com/siemens/symphonia/userservice/generated/interf/UserSe" +
            "rvice")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Siemens_Symphonia_Services_Service_UserWebService_UserService_Service {
            get {
                return ((string)(this["Siemens_Symphonia_Services_Service_UserWebService_UserService_Service"]));
            }
        }
        
        /// <summary>
        /// Read-only at run time like its siblings; switching the event broker endpoint requires a
        /// configuration file change and a fresh load of the settings.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:4708/com/siemens/symphonia/eventbroker/generated/interf/Event" +
            "Broker")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Siemens_Symphonia_Services_Service_EventBrokerWebService_EventBroker_Service {
            get {
                return ((string)(this["Siemens_Symphonia_Services_Service_EventBrokerWebService_EventBroker_Service"]));
            }
        }
        
        /// <summary>
        /// The long default address is split mid-word so that the line stays short. The attribute
        /// receives the single joined constant.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:4708/com/siemens/symphonia/virtualconferencecontroller/genera" +
            "ted/interf/VirtualConferenceController")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Siemens_Symphonia_Services_Service_VirtualConferenceControllerWebService_VirtualConferenceController_Service {
            get {
                // The key is split across two literals. Together they must reproduce the property
                // name exactly, or the first read of this property throws.
                return ((string)(this["Siemens_Symphonia_Services_Service_VirtualConferenceControllerWebService_Virtual" +
                        "ConferenceController_Service"]));
            }
        }
        
        /// <summary>
        /// This is separate from the virtual conference controller setting above it, so the two
        /// services can be configured to different hosts.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:4708/com/siemens/symphonia/conferencing/generated/interf/Conf" +
            "erencing")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Siemens_Symphonia_Services_Service_ConferencingWebService_Conferencing_Service {
            get {
                return ((string)(this["Siemens_Symphonia_Services_Service_ConferencingWebService_Conferencing_Service"]));
            }
        }
        
        /// <summary>
        /// This is the last setting: the address translation endpoint, with a default built from
        /// two joined literals and the same configuration-first lookup as every other property
        /// here.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Configuration.ApplicationScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("http://localhost:4708/com/siemens/symphonia/addresstranslation/generated/inter" +
            "f/AddressTranslation")]
        [global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
        public string Siemens_Symphonia_Services_Service_AddressTranslationWebService_AddressTranslation_Service {
            get {
                // The joined key equals the property name. A configuration entry for this endpoint
                // must be named the same way.
                return ((string)(this["Siemens_Symphonia_Services_Service_AddressTranslationWebService_AddressTranslati" +
                        "on_Service"]));
            }
        }
    }
}

#pragma warning restore 1591
