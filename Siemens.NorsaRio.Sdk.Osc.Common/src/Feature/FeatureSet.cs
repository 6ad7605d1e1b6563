using System;

namespace Siemens.NorsaRio.Sdk.Osc.Common.Feature
{
    /// <summary>
    /// Access to the feature configuration read from PridaLorSdk.FeatureConfiguration.xml. Without a
    /// configuration (the file could not be read), or for a group missing from it, every feature
    /// is disabled and every application property is null.
    /// </summary>
    public class FeatureSet
    {
        private SdkFeatureConfiguration configuration;

        public FeatureSet(SdkFeatureConfiguration configuration)
        {
            this.configuration = configuration != null ? configuration : new SdkFeatureConfiguration();
        }

        /// <summary>
        /// Returns the value of the property with the given id of the given application, or null if
        /// there is none. Application name and id are compared ignoring case.
        /// </summary>
        /// <param name="applicationName">the application, e.g. "outlook"</param>
        /// <param name="propertyId">the property id, e.g. "BACKSTAGE_ABOUT"</param>
        public string getApplicationProperty(string applicationName, string propertyId)
        {
            if (configuration.applications == null)
            {
                return null;
            }

            foreach (FeatureApplication application in configuration.applications)
            {
                if (application != null && application.property != null
                    && String.Equals(application.name, applicationName, StringComparison.OrdinalIgnoreCase))
                {
                    foreach (FeatureApplicationProperty property in application.property)
                    {
                        if (property != null && String.Equals(property.id, propertyId, StringComparison.OrdinalIgnoreCase))
                        {
                            return property.value;
                        }
                    }
                }
            }
            return null;
        }

        public CallControlFeatureGroup getCallControl()
        {
            return configuration.callControl ?? new CallControlFeatureGroup();
        }

        public ConferenceFeatureGroup getConference()
        {
            return configuration.conference ?? new ConferenceFeatureGroup();
        }

        public ContactFeatureGroup getContact()
        {
            return configuration.contact ?? new ContactFeatureGroup();
        }

        public EndpointFeatureGroup getEndpoint()
        {
            return configuration.endpoint ?? new EndpointFeatureGroup();
        }

        public InstantMessagingFeatureGroup getInstantMessaging()
        {
            return configuration.instantMessaging ?? new InstantMessagingFeatureGroup();
        }

        public JournalFeatureGroup getJournal()
        {
            return configuration.journal ?? new JournalFeatureGroup();
        }

        public PearlFeatureGroup getPearl()
        {
            return configuration.pearl ?? new PearlFeatureGroup();
        }

        public PresenceFeatureGroup getPresence()
        {
            return configuration.presence ?? new PresenceFeatureGroup();
        }

        public RulesFeatureGroup getRules()
        {
            return configuration.rules ?? new RulesFeatureGroup();
        }

        public TargetFeatureGroup getTarget()
        {
            return configuration.target ?? new TargetFeatureGroup();
        }

        public TellMeWhenFeatureGroup getTellMeWhen()
        {
            return configuration.tellMeWhen ?? new TellMeWhenFeatureGroup();
        }
    }
}
