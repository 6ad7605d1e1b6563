/*
 * Converts web conference provider descriptions between the SDK and remote-control object models.
 * There are single-object and array overloads in each direction. Each single conversion copies
 * eight values: display name, version, provider id, enabled flag, host name, authentication id,
 * authentication password and provider type. Toward the remote side, the values are written into
 * the fields of a newly created object. Toward the SDK, they are passed positionally to the SDK
 * constructor. Each array overload runs the matching single overload on each element and keeps
 * length and order, while a null object or null array gives null.
 */
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Conference;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Conference
{
    /// <summary>
    /// This class contains methods required for converting SDK & Server Conference Provider Objects 
    /// </summary>
    sealed class WebConferenceProviderMapper
    {
        /// <summary>
        /// The private constructor restricts the class to the single INSTANCE returned by
        /// getInstance.
        /// </summary>
        private WebConferenceProviderMapper() { }
        private static readonly WebConferenceProviderMapper INSTANCE = new WebConferenceProviderMapper();

        /// <summary>
        ///  Return instance to the mapper
        /// </summary>
        /// <returns>mapper instance</returns>
        public static WebConferenceProviderMapper getInstance()
        {
            return INSTANCE;
        }

        /// <summary>
        /// The method converts SDK WebConferenceProvider to ODCWebConferenceProvider
        /// </summary>
        /// <param name="apiWebConfProvider">apiWebConfProvider object</param>
        /// <returns>converted object</returns>
        internal Siemens.OptiClient.RemoteControlObjects.WebConferenceProvider mapToODCObject(Delegates.Conference.WebConferenceProvider apiWebConfProvider)
        {
            // Stays null when the SDK provider is null, so a null provider maps to null.
            Siemens.OptiClient.RemoteControlObjects.WebConferenceProvider odcWebConferenceProvider = null;


            if (apiWebConfProvider != null)
            {
                // The remote provider is created empty and then filled through field assignments.
                odcWebConferenceProvider = new Siemens.OptiClient.RemoteControlObjects.WebConferenceProvider();

                odcWebConferenceProvider.displayName = apiWebConfProvider.getDisplayName();
                odcWebConferenceProvider.version = apiWebConfProvider.getVersion();
                odcWebConferenceProvider.providerId = apiWebConfProvider.getProviderId();
                odcWebConferenceProvider.enabled = apiWebConfProvider.isEnabled();
                // The host name is read through getFQHN and stored in fullyQualifiedHostName.
                // mapToAPIObject reads it back from this same field.
                odcWebConferenceProvider.fullyQualifiedHostName = apiWebConfProvider.getFQHN();
                odcWebConferenceProvider.authId = apiWebConfProvider.getAuthId();
                odcWebConferenceProvider.authPwd = apiWebConfProvider.getAuthPwd();
                // Provider type is copied last here, but it is also the last constructor argument
                // in mapToAPIObject, so both directions list the eight values in the same order.
                odcWebConferenceProvider.providerType = apiWebConfProvider.getProviderType();
            }

            return odcWebConferenceProvider;
        }

        /// <summary>
        /// Method converts SDK WebConferenceProvider array to ODCWebConferenceProvider array
        /// </summary>
        /// <param name="apiWebConfProviders">apiWebConfProviders array</param>
        /// <returns>converted object array</returns>
        internal Siemens.OptiClient.RemoteControlObjects.WebConferenceProvider[] mapToODCObject(Delegates.Conference.WebConferenceProvider[] apiWebConfProviders)
        {
            // Stays null when the input array is null, so null is never turned into an empty
            // array.
            Siemens.OptiClient.RemoteControlObjects.WebConferenceProvider[] arrWebConferenceProvider = null;

            if (apiWebConfProviders != null)
            {
                // Same length as the input; an empty array gives an empty array.
                arrWebConferenceProvider = new Siemens.OptiClient.RemoteControlObjects.WebConferenceProvider[apiWebConfProviders.Length];

                int i = 0;

                foreach (Delegates.Conference.WebConferenceProvider apiProvider in apiWebConfProviders)
                {
                    // The counter i moves in step with the loop, so slot i holds the conversion of
                    // input element i. A null element becomes a null slot through the
                    // single-object overload.
                    arrWebConferenceProvider[i] = mapToODCObject(apiWebConfProviders[i]);
                    i++;
                }
            }

            return arrWebConferenceProvider;
        }

        /// <summary>
        /// The method converts ODCWebConferenceProvider to SDK WebConferenceProvider
        /// </summary>
        /// <param name="odcWebConfProvider">odcWebConfProvider object</param>
        /// <returns>converted object</returns>
        internal Delegates.Conference.WebConferenceProvider mapToAPIObject(Siemens.OptiClient.RemoteControlObjects.WebConferenceProvider odcWebConfProvider)
        {
            // Stays null when the remote provider is null.
            Delegates.Conference.WebConferenceProvider apiWebConferenceProvider = null;

            if (odcWebConfProvider != null)
            {
                // The arguments are passed positionally as display name, version, provider id,
                // enabled flag, host name, auth id, auth password, provider type. Reordering
                // either side would silently swap values of the same type, such as the auth id and
                // password strings.
                apiWebConferenceProvider = new Delegates.Conference.WebConferenceProvider(odcWebConfProvider.displayName,
                                                                                            odcWebConfProvider.version,
                                                                                            odcWebConfProvider.providerId,
                                                                                            odcWebConfProvider.enabled,
                                                                                            odcWebConfProvider.fullyQualifiedHostName,
                                                                                            odcWebConfProvider.authId,
                                                                                            odcWebConfProvider.authPwd,
                                                                                            odcWebConfProvider.providerType);
            }

            return apiWebConferenceProvider;
        }

        /// <summary>
        /// Method converts ODCWebConferenceProvider array to SDK WebConferenceProvider array
        /// </summary>
        /// <param name="odcWebConfProviders">odcWebConfProviders array</param>
        /// <returns>converted object array</returns>
        internal Delegates.Conference.WebConferenceProvider[] mapToAPIObject(Siemens.OptiClient.RemoteControlObjects.WebConferenceProvider[] odcWebConfProviders)
        {
            // Null input gives a null result, matching the other array overload.
            Delegates.Conference.WebConferenceProvider[] arrApiWebConferenceProviders = null;

            if (odcWebConfProviders != null)
            {
                // The output keeps the input's length, so positions match one to one.
                arrApiWebConferenceProviders = new Delegates.Conference.WebConferenceProvider[odcWebConfProviders.Length];

                int i = 0;

                foreach (Siemens.OptiClient.RemoteControlObjects.WebConferenceProvider odcProvider in odcWebConfProviders)
                {
                    // Element i is converted by the single-object overload. For example, [p, null]
                    // becomes [P, null].
                    arrApiWebConferenceProviders[i] = mapToAPIObject(odcWebConfProviders[i]);
                    i++;
                }
            }

            return arrApiWebConferenceProviders;
        }
    }
}
