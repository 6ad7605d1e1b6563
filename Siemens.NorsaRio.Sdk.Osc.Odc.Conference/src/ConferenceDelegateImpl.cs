using System;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Conference;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using PridaLor.Logger;
using ConferenceAttributes = Siemens.NorsaRio.Sdk.Osc.Delegates.Conference.ConferenceAttributes;
using ConferenceCreatorAttributes = Siemens.NorsaRio.Sdk.Osc.Delegates.Conference.ConferenceCreatorAttributes;
using ConferenceParticipant = Siemens.NorsaRio.Sdk.Osc.Delegates.Conference.ConferenceParticipant;
using ConferenceRecord = Siemens.NorsaRio.Sdk.Osc.Delegates.Conference.ConferenceRecord;
using VoiceConference = Siemens.NorsaRio.Sdk.Osc.Delegates.Conference.VoiceConference;
using WebConference = Siemens.NorsaRio.Sdk.Osc.Delegates.Conference.WebConference;
using WebConferenceProvider = Siemens.NorsaRio.Sdk.Osc.Delegates.Conference.WebConferenceProvider;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Conference
{

    /// <summary>
    /// One instance holds at most one conference event listener and one subscription. Each public
    /// operation comes in three forms: a short one with default parameters, a synchronous one that
    /// waits for the reply, and an asynchronous one that reports through a callback listener.
    /// </summary>
    public sealed class ConferenceDelegateImpl : Common.AbstractDelegate, ConferenceDelegate, Common.EventHandler
    {
        /// <summary>
        /// Shared logger used for validation traces and unknown event warnings.
        /// </summary>
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Set by addConferenceEventListener and cleared by removeConferenceEventListener;
        /// handleEvent reads it to decide whether to forward events.
        /// </summary>
        private ConferenceEventListener listener;
        /// <summary>
        /// Kept so the event subscription can be released on removal.
        /// </summary>
        private Common.Subscription subscription;

        /// <summary>
        /// Shows the Conference window. The Conference window allows a user to start multi party conferences
        /// (scheduled or instantly).
        /// </summary>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void showConferenceWindow()
        {
            // A fresh RequestParams is created per call rather than null; the three-argument
            // overload allows either.
            this.showConferenceWindow(new RequestParams());
        }

        /// <summary>
        /// Synchronous version; See {<seealso cref="showConferenceWindow()"/>}.
        /// </summary>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void showConferenceWindow(RequestParams reqParams)
        {
            // Passing a null listener makes sendConferenceRequest send without a callback handler,
            // and awaitReply then blocks until the reply arrives. This is what makes the overload
            // synchronous.
            ShowConferenceWindowAsync(null, reqParams).awaitReply();
        }

        /// <summary>
        /// Asynchronous version; See {<seealso cref="showConferenceWindow()"/>}.
        /// </summary>
        /// <seealso cref="showConferenceWindow()"/>
        /// <param name="listener">Callback listener for asynchronous requests; may be <c>null</c>.</param>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void showConferenceWindow(ConferenceCallbackListener listener, RequestParams reqParams)
        {
            // The returned handle is dropped; the caller learns of completion only through the
            // listener, and with a null listener there is no way to observe the result.
            ShowConferenceWindowAsync(listener, reqParams);
        }

        /// <summary>
        /// Async Core function of showConferenceWindow()
        /// </summary>
        /// <param name="listener">Callback listener for asynchronous requests; may be <c>null</c>.</param>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        private Communication.Request.RequestHandle ShowConferenceWindowAsync(ConferenceCallbackListener listener, RequestParams reqParams)
        {
            // The request carries no fields; showing the window needs no input.
            var req = new ShowConferenceWindowRequest();
            return sendConferenceRequest(req, listener, reqParams);
        }

        /// <summary>
        /// Shows the CreateAdHocConference window. The CreateAdHocConference window allows a user to start a new
        /// AdHoc multi party conference. If an array of participants is given the window will be prepopulated accordingly.
        /// </summary>
        /// <param name="participants"> Array of AdHocConferenceParticipant objects that is to be used to
        /// prepopulate the window (may be empty or null).</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void showCreateAdHocConferenceWindow(AdHocConferenceParticipant[] participants)
        {
            this.showCreateAdHocConferenceWindow(participants, new RequestParams());
        }

        /// <summary>
        /// Synchronous version; See {<seealso cref="showCreateAdHocConferenceWindow(AdHocConferenceParticipant[])"/>}.
        /// </summary>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void showCreateAdHocConferenceWindow(AdHocConferenceParticipant[] participants, RequestParams reqParams)
        {
            ShowCreateAdHocConferenceWindowAsync(participants, false, null, reqParams).awaitReply();
        }

        /// <summary>
        /// Asynchronous version; See {<seealso cref="showCreateAdHocConferenceWindow(AdHocConferenceParticipant[], RequestParams)"/>}.
        /// </summary>
        /// <seealso cref="showCreateAdHocConferenceWindow(AdHocConferenceParticipant[])"/>
        /// <param name="tryWithoutWindow"> Try to directly start a conference if possible, for example when only phone numbers
        /// are set for the participants.</param>
        /// <param name="listener">Callback listener for asynchronous requests; may be <c>null</c>.</param>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void showCreateAdHocConferenceWindow(AdHocConferenceParticipant[] participants, bool tryWithoutWindow, ConferenceCallbackListener listener, RequestParams reqParams)
        {
            ShowCreateAdHocConferenceWindowAsync(participants, tryWithoutWindow, listener, reqParams);
        }

        /// <summary>
        /// Async Core function of showCreateAdHocConferenceWindow()
        /// </summary>
        /// <param name="tryWithoutWindow"> Try to directly start a conference if possible, for example when only phone numbers
        /// are set for the participants.</param>
        /// <param name="listener">Callback listener for asynchronous requests; may be <c>null</c>.</param>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        private Communication.Request.RequestHandle ShowCreateAdHocConferenceWindowAsync(AdHocConferenceParticipant[] participants, bool tryWithoutWindow, ConferenceCallbackListener listener, RequestParams reqParams)
        {
            // The request is created before validation, but it is only sent after every
            // participant check has passed.
            var req = new ShowCreateAdHocConferenceWindowRequest();
            log.debug("validation of the participants - checking name/phone");
            // A null array is allowed and means the window opens empty. In that case neither
            // participants nor tryWithoutWindow is set on the request, so the tryWithoutWindow
            // flag has an effect only when participants are given.
            if (participants != null)
            {
                // An empty array is rejected even though null is accepted. Callers wanting an
                // empty window pass null, not a zero-length array.
                if (participants.Length == 0)
                {
                    log.debug("Adhoc Conference Participants Array must not be empty.");
                    throw new ArgumentException("Adhoc Conference Participants Array must not be empty.");
                }
                // The whole array is validated before anything is mapped or sent, so one bad entry
                // stops the request and nothing reaches the client.
                foreach (AdHocConferenceParticipant nextPart in participants)
                {
                    if (nextPart == null)
                    {
                        log.debug("Adhoc Conference Participant must not be null.");
                        throw new ArgumentNullException("Adhoc Conference Participant must not be null.");
                    }
                    // Only a null display name is rejected here; an empty display name passes,
                    // because the second operand must also hold. The phone number is not checked
                    // in this path, so a participant with a display name and no number is still
                    // accepted.
                    if (String.IsNullOrEmpty(nextPart.getDisplayName()) && nextPart.getDisplayName() == null)
                    {
                        log.debug("Display Name of Adhoc Conference Participant must not be null: " + nextPart.getPhoneNo());
                        throw new ArgumentNullException("Display Name of Adhoc Conference Participant must not be null.");
                    }
                }
                // Mapping happens only after every entry has passed validation, so the mapper
                // never sees a null element.
                req.participants = AdHocConferenceParticipantMapper.mapToODCParticipant(participants);
                // The flag is set inside the non-null branch on purpose of the shown flow: with
                // null participants it keeps the request's default value.
                req.tryWithoutWindow = tryWithoutWindow;
                log.debug("Ad-Hoc conference successfully validated");
            }
            else
            {
                log.debug("Adhoc Conference Participant is null ");
            }
            // Reached with either a validated array or null participants.
            return sendConferenceRequest(req, listener, reqParams);
        }

        /// <summary>
        /// This method sends a ShowCreateAdHocConferenceWindowRequest to ODC to show the CreateAdHocConference
        /// window. This window allows to start a new Ad-Hoc conference. If an array of participants is passed,
        /// these participants are used to prepopulate the window.
        /// </summary>
        /// <param name="participants"> Array of AdHocConferenceParticipant objects that is to be used to
        /// prepopulate the window (may be empty or null).</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void startAdHocConference(AdHocConferenceParticipant[] participants)
        {
            this.startAdHocConference(participants, new RequestParams());
        }

        /// <summary>
        /// Synchronous version; See {<seealso cref="startAdHocConference(AdHocConferenceParticipant[], RequestParams)"/>}.
        /// </summary>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void startAdHocConference(AdHocConferenceParticipant[] participants, RequestParams reqParams)
        {
            startAdHocConferenceAsync(participants, null, reqParams).awaitReply();
        }

        /// <summary>
        /// Asynchronous version; See {<seealso cref="startAdHocConference(AdHocConferenceParticipant[], RequestParams)"/>}.
        /// </summary>
        /// <seealso cref="showCreateAdHocConferenceWindow(AdHocConferenceParticipant[])"/>
        /// <param name="listener">Callback listener for asynchronous requests; may be <c>null</c>.</param>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void startAdHocConference(AdHocConferenceParticipant[] participants, ConferenceCallbackListener listener, RequestParams reqParams)
        {
            startAdHocConferenceAsync(participants, listener, reqParams);
        }

        /// <summary>
        /// Async Core function of startAdHocConference()
        /// </summary>
        /// <param name="listener">Callback listener for asynchronous requests; may be <c>null</c>.</param>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        private Communication.Request.RequestHandle startAdHocConferenceAsync(AdHocConferenceParticipant[] participants, ConferenceCallbackListener listener, RequestParams reqParams)
        {
            // Validation comes first and request creation second, so an invalid array throws
            // before any request object exists.
            if (participants != null)
            {
                if (participants.Length == 0)
                {
                    throw new ArgumentException("Adhoc Conference Participants Array must not be empty.");
                }
                foreach (AdHocConferenceParticipant nextPart in participants)
                {
                    if (nextPart == null)
                    {
                        throw new ArgumentNullException("Adhoc Conference Participant must not be null.");
                    }
                    // A phone number is mandatory for a direct start. Null and empty are told
                    // apart so that callers get ArgumentNullException for null and
                    // ArgumentException for an empty string.
                    if (String.IsNullOrEmpty(nextPart.getPhoneNo()))
                    {
                        if (nextPart.getPhoneNo() == null)
                        {
                            throw new ArgumentNullException("Phone Number of Adhoc Conference Participant must not be null.");
                        }
                        else
                        {
                            throw new ArgumentException("Phone Number of Adhoc Conference Participant must not be empty.");
                        }
                    }
                    // As in the window variant, only a null display name fails; an empty string is
                    // let through. This check runs after the phone number checks, so a participant
                    // missing both reports the phone number first.
                    if (String.IsNullOrEmpty(nextPart.getDisplayName()) && nextPart.getDisplayName() == null)
                    {
                        throw new ArgumentNullException("Display Name of Adhoc Conference Participant must not be null.");
                    }
                }
            }

            // Created only after validation has passed for every participant.
            var req = new StartAdHocConferenceRequest();
            // Participants are copied onto the request only when the array is non-null; a null
            // array sends the request with its default participant value.
            if (participants != null)
            {
                req.participants = AdHocConferenceParticipantMapper.mapToODCParticipant(participants);
            }
            return sendConferenceRequest(req, listener, reqParams);
        }

        /// <summary>
        /// This method sends a StartAdHocConference2Request to ODC to create a new Ad-Hoc conference directly
        /// without showing the CreateAdHocConference window. The initial conference parameters (e.g. conference
        /// name, participants, ...) are set by directly passing a conference record and optionally a
        /// creatorAttributes object.
        /// </summary>
        /// <param name="creatorAttributes"> Optional creator attributes for conference creation.</param>
        /// <param name="attributes"> Mandatory conference attributes (e.g. conference name, duration time, etc.).
        /// The whole structure must not be null!</param>
        /// <param name="voiceConf"> Mandatory voice conference attributes (e.g. phone number, ip address, etc.).
        /// The whole structure must not be null!</param>
        /// <param name="webConf"> Optional web conferencing attributes (e.g. web conference type, additional url
        /// prefix, etc.). May be null.</param>
        /// <param name="participants"> Array of ConferenceParticipant objects that is to be added to the created
        /// conference (may be empty or null). Each object may have null-values.</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void startAdHocConference2(ConferenceCreatorAttributes creatorAttributes, ConferenceAttributes attributes, VoiceConference voiceConf, WebConference webConf, ConferenceParticipant[] participants)
        {
            // This overload passes null request parameters, while showConferenceWindow and the
            // ad-hoc window overloads pass a new RequestParams; both forms are accepted by the
            // documented contract.
            this.startAdHocConference2(creatorAttributes, attributes, voiceConf, webConf, participants, null);
        }

        /// <summary>
        /// Synchronous version; See {<seealso cref="startAdHocConference2(ConferenceCreatorAttributes, ConferenceAttributes, VoiceConference, WebConference, ConferenceParticipant[])"/>}.
        /// </summary>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void startAdHocConference2(ConferenceCreatorAttributes creatorAttributes, ConferenceAttributes attributes, VoiceConference voiceConf, WebConference webConf, ConferenceParticipant[] participants, RequestParams reqParams)
        {
            // reqParams is forwarded unchanged and may be null. The reply is cast to
            // StartAdHocConference2Reply, so a reply of another type raises InvalidCastException
            // here.
            StartAdHocConference2Reply reply = (StartAdHocConference2Reply)startAdHocConference2Async(creatorAttributes, attributes, voiceConf, webConf, participants, null, reqParams).awaitReply();
        }

        /// <summary>
        /// Asynchronous version; See {<seealso cref="startAdHocConference2(ConferenceCreatorAttributes, ConferenceAttributes, VoiceConference, WebConference, ConferenceParticipant[])"/>}.
        /// </summary>
        /// <seealso cref="startAdHocConference2()"/>
        /// <param name="listener">Callback listener for asynchronous requests; may be <c>null</c>.</param>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void startAdHocConference2(ConferenceCreatorAttributes creatorAttributes, ConferenceAttributes attributes, VoiceConference voiceConf, WebConference webConf, ConferenceParticipant[] participants, ConferenceCallbackListener listener, RequestParams reqParams)
        {
            startAdHocConference2Async(creatorAttributes, attributes, voiceConf, webConf, participants, listener, reqParams);
        }

        /// <summary>
        /// Async Core function of startAdHocConference2()
        /// </summary>
        /// <param name="listener">Callback listener for asynchronous requests; may be <c>null</c>.</param>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        private Communication.Request.RequestHandle startAdHocConference2Async(ConferenceCreatorAttributes creatorAttributes, ConferenceAttributes attributes, VoiceConference voiceConf, WebConference webConf, ConferenceParticipant[] participants, ConferenceCallbackListener listener, RequestParams reqParams)
        {
            // The creator attributes are required here, although the public summary calls them
            // optional; passing null throws before the record is built or validated.
            if (creatorAttributes == null)
            {
                throw new ArgumentNullException("ConferenceCreatorAttributes must not be null.");
            }

            // The loose arguments are wrapped into one record so the same validation used by
            // saveConference applies. Attributes, voice conference and the participant array must
            // each be non-null; web conference may be null.
            ConferenceRecord record = new ConferenceRecord(attributes, voiceConf, webConf, participants);
            // Validation runs before mapping so that null parts raise ArgumentNullException here
            // rather than failing inside the mapper.
            validateConferenceRecord(record);

            // The request gets both the mapped record and the mapped creator attributes.
            var req = new StartAdHocConference2Request();
            // Both mappers are fetched through getInstance on each call; the record is mapped
            // before the creator attributes, so a record mapping failure is raised first.
            req.conferenceRecord = ConferenceRecordMapper.getInstance().mapToODCObject(record);
            req.conferenceCreatorAttributes = ConferenceCreatorAttributeMapper.getInstance().mapToODCObject(creatorAttributes);
            return sendConferenceRequest(req, listener, reqParams);
        }

        /// <summary>
        /// This method sends a GetAvailableWebConferenceProviderTypesRequest to ODC to get the type(s) of
        /// web conference providers available.
        /// </summary>
        /// <returns> Returns an array of type codes of supported provider instances the user can choose from.</returns>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public int[] getAvailableWebConferenceProviderTypes()
        {
            return getAvailableWebConferenceProviderTypes(null);
        }

        /// <summary>
        /// Synchronous version; See {<seealso cref="getAvailableWebConferenceProviderTypes()"/> for reference}.
        /// </summary>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        /// <returns> Returns an array of type codes of supported provider instances the user can choose from.</returns>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public int[] getAvailableWebConferenceProviderTypes(RequestParams reqParams)
        {
            // The reply is cast to the expected reply type; a reply of another type raises
            // InvalidCastException. The array is returned as received, without mapping.
            GetAvailableWebConferenceProviderTypesReply reply = (GetAvailableWebConferenceProviderTypesReply)getAvailableWebConferenceProviderTypesAsync(null, reqParams).awaitReply();
            return reply.types;
        }

        /// <summary>
        /// Asynchronous version; See {<seealso cref="getAvailableWebConferenceProviderTypes()"/> for reference}.
        /// </summary>
        /// <seealso cref="getAvailableWebConferenceProviderTypes()"/>
        /// <param name="listener">Callback listener for asynchronous requests; may be <c>null</c>.</param>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void getAvailableWebConferenceProviderTypes(ConferenceCallbackListener listener, RequestParams reqParams)
        {
            getAvailableWebConferenceProviderTypesAsync(listener, reqParams);
        }

        /// <summary>
        /// Async Core function of getAvailableWebConferenceProviderTypes()
        /// </summary>
        /// <param name="listener">Callback listener for asynchronous requests; may be <c>null</c>.</param>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        private Communication.Request.RequestHandle getAvailableWebConferenceProviderTypesAsync(ConferenceCallbackListener listener, RequestParams reqParams)
        {
            // The request carries no fields; the client decides which provider types to return.
            var req = new GetAvailableWebConferenceProviderTypesRequest();
            return sendConferenceRequest(req, listener, reqParams);
        }

        /// <summary>
        /// This method sends a GetConfiguredWebConferenceProviderInstancesRequest to ODC to get the instance(s)
        /// of web conference providers available of the specified type.
        /// </summary>
        /// <returns> Returns an array of all available configured WebConferenceProvider objects of the given type.</returns>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public WebConferenceProvider[] getConfiguredWebConferenceProviderInstances(int providerType)
        {
            return getConfiguredWebConferenceProviderInstances(providerType, null);
        }

        /// <summary>
        /// Synchronous version; See {<seealso cref="getConfiguredWebConferenceProviderInstances(int)"/> for reference}.
        /// </summary>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        /// <returns> Returns an array of all available configured WebConferenceProvider objects of the given type.</returns>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public WebConferenceProvider[] getConfiguredWebConferenceProviderInstances(int providerType, RequestParams reqParams)
        {
            GetConfiguredWebConferenceProviderInstancesReply reply = (GetConfiguredWebConferenceProviderInstancesReply)getConfiguredWebConferenceProviderInstancesAsync(providerType, null, reqParams).awaitReply();
            // The remote provider objects are converted to API objects before returning, so
            // callers never see the remote control types.
            return WebConferenceProviderMapper.getInstance().mapToAPIObject(reply.webConferenceProviders);
        }

        /// <summary>
        /// Asynchronous version; See {<seealso cref="getConfiguredWebConferenceProviderInstances()"/> for reference}.
        /// </summary>
        /// <seealso cref="getConfiguredWebConferenceProviderInstances(int)"/>
        /// <param name="listener">Callback listener for asynchronous requests; may be <c>null</c>.</param>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void getConfiguredWebConferenceProviderInstances(int providerType, ConferenceCallbackListener listener, RequestParams reqParams)
        {
            getConfiguredWebConferenceProviderInstancesAsync(providerType, listener, reqParams);
        }

        /// <summary>
        /// Async Core function of getConfiguredWebConferenceProviderInstances()
        /// </summary>
        /// <param name="listener">Callback listener for asynchronous requests; may be <c>null</c>.</param>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        private Communication.Request.RequestHandle getConfiguredWebConferenceProviderInstancesAsync(int providerType, ConferenceCallbackListener listener, RequestParams reqParams)
        {
            // Zero is accepted as a provider type; only negative values are rejected, before any
            // request is sent.
            if (providerType < 0)
            {
                throw new System.ArgumentException("Provider Type must not be negative");
            }
            var req = new GetConfiguredWebConferenceProviderInstancesRequest();
            // The validated type is the only filter sent; which instances come back is decided by
            // the client.
            req.type = providerType;
            return sendConferenceRequest(req, listener, reqParams);
        }

        /// <summary>
        /// This method sends a CreateConferenceRequest to ODC to create a new multi party conference with the
        /// given initial conference parameters (e.g. conference name, participants, ...). The successfully
        /// created conference is afterwards returned.
        /// </summary>
        /// <param name="creatorAttributes"> Optional creator attributes for conference creation.</param>
        /// <param name="attributes"> Mandatory conference attributes (e.g. conference name, duration time, etc.).
        /// The whole structure must not be null!</param>
        /// <param name="voiceConf"> Mandatory voice conference attributes (e.g. phone number, ip address, etc.).
        /// The whole structure must not be null!</param>
        /// <param name="webConf"> Optional web conferencing attributes (e.g. web conference type, additional url
        /// prefix, etc.). May be null.</param>
        /// <param name="participants"> Array of ConferenceParticipant objects that is to be added to the created
        /// conference (may be empty or null). Each object may have null-values.</param>
        /// <returns> The created conference is returned.</returns>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public ConferenceRecord createConference(ConferenceCreatorAttributes creatorAttributes, ConferenceAttributes attributes, VoiceConference voiceConf, WebConference webConf, ConferenceParticipant[] participants)
        {
            return createConference(creatorAttributes, attributes, voiceConf, webConf, participants, null);
        }

        /// <summary>
        /// Synchronous version; See {<seealso cref="createConference(ConferenceCreatorAttributes, ConferenceAttributes, VoiceConference, WebConference, ConferenceParticipant[])"/> for reference}.
        /// </summary>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        /// <returns>The created conference is returned.</returns>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public ConferenceRecord createConference(ConferenceCreatorAttributes creatorAttributes, ConferenceAttributes attributes, VoiceConference voiceConf, WebConference webConf, ConferenceParticipant[] participants, RequestParams reqParams)
        {
            CreateConferenceReply reply = (CreateConferenceReply)createConferenceAsync(creatorAttributes, attributes, voiceConf, webConf, participants, null, reqParams).awaitReply();
            // The created record comes from the reply, so values set by the client during creation
            // are included.
            return ConferenceRecordMapper.getInstance().mapToAPIObject(reply.conferenceRecord);
        }

        /// <summary>
        /// Asynchronous version; See {<seealso cref="createConference(ConferenceCreatorAttributes, ConferenceAttributes, VoiceConference, WebConference, ConferenceParticipant[])"/> for reference}.
        /// </summary>
        /// <seealso cref="createConference()"/>
        /// <param name="listener">Callback listener for asynchronous requests; may be <c>null</c>.</param>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void createConference(ConferenceCreatorAttributes creatorAttributes, ConferenceAttributes attributes, VoiceConference voiceConf, WebConference webConf, ConferenceParticipant[] participants, ConferenceCallbackListener listener, RequestParams reqParams)
        {
            createConferenceAsync(creatorAttributes, attributes, voiceConf, webConf, participants, listener, reqParams);
        }

        /// <summary>
        /// Async Core function of createConference()
        /// </summary>
        /// <param name="listener">Callback listener for asynchronous requests; may be <c>null</c>.</param>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        private Communication.Request.RequestHandle createConferenceAsync(ConferenceCreatorAttributes creatorAttributes, ConferenceAttributes attributes, VoiceConference voiceConf, WebConference webConf, ConferenceParticipant[] participants, ConferenceCallbackListener listener, RequestParams reqParams)
        {
            if (creatorAttributes == null)
            {
                throw new ArgumentNullException("ConferenceCreatorAttributes must not be null.");
            }

            // Same rules as startAdHocConference2: creator attributes, attributes, voice
            // conference and the participant array must be non-null; only the web conference may
            // be null.
            ConferenceRecord record = new ConferenceRecord(attributes, voiceConf, webConf, participants);
            // Throws ArgumentNullException naming the first missing part, in the order record,
            // attributes, voice conference, participants.
            validateConferenceRecord(record);

            // Built only after the creator attributes and the record have passed their checks.
            var req = new CreateConferenceRequest();
            req.conferenceRecord = ConferenceRecordMapper.getInstance().mapToODCObject(record);
            req.conferenceCreatorAttributes = ConferenceCreatorAttributeMapper.getInstance().mapToODCObject(creatorAttributes);
            return sendConferenceRequest(req, listener, reqParams);
        }

        /// <summary>
        /// This method sends a DeleteConferenceRequest to ODC to delete an already created conference.
        /// The conference must either be not started or its final time must not be in the past.
        /// </summary>
        /// <param name="conferenceId"> Unique identifier of the conference to be deleted.
        /// The parameter must not be null or empty!</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void deleteConference(string conferenceId)
        {
            deleteConference(conferenceId, null);
        }

        /// <summary>
        /// Synchronous version; See {<seealso cref="deleteConference(string)"/> for reference}.
        /// </summary>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void deleteConference(string conferenceId, RequestParams reqParams)
        {
            deleteConferenceAsync(conferenceId, null, reqParams).awaitReply();
        }

        /// <summary>
        /// Asynchronous version; See {<seealso cref="deleteConference(string)"/> for reference}.
        /// </summary>
        /// <seealso cref="deleteConference()"/>
        /// <param name="listener">Callback listener for asynchronous requests; may be <c>null</c>.</param>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void deleteConference(string conferenceId, ConferenceCallbackListener listener, RequestParams reqParams)
        {
            deleteConferenceAsync(conferenceId, listener, reqParams);
        }

        /// <summary>
        /// Async Core function of deleteConference()
        /// </summary>
        /// <param name="listener">Callback listener for asynchronous requests; may be <c>null</c>.</param>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        private Communication.Request.RequestHandle deleteConferenceAsync(string conferenceId, ConferenceCallbackListener listener, RequestParams reqParams)
        {
            // Null and empty identifiers are told apart: null raises ArgumentNullException, an
            // empty string raises ArgumentException. A string of only spaces passes this check.
            if (String.IsNullOrEmpty(conferenceId))
            {
                if (conferenceId == null)
                {
                    throw new ArgumentNullException("ConferenceId must not be null.");
                }
                else
                {
                    throw new ArgumentException("ConferenceId must not be empty.");
                }
            }

            // Only the identifier is sent; whether deletion is allowed is decided by the client.
            var req = new DeleteConferenceRequest();
            req.conferenceId = conferenceId;
            return sendConferenceRequest(req, listener, reqParams);
        }

        /// <summary>
        /// This method sends a StartConferenceRequest to ODC to start an already created conference.
        /// The conference must either have a final time which is not in the past or must not have been yet
        /// conducted before, signaled by the isConducted flag.
        /// </summary>
        /// <param name="conferenceId"> Unique identifier of the conference to be started.
        /// The parameter must not be null or empty!</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void startConference(string conferenceId)
        {
            startConference(conferenceId, null);
        }

        /// <summary>
        /// Synchronous version; See {<seealso cref="startConference(string)"/> for reference}.
        /// </summary>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void startConference(string conferenceId, RequestParams reqParams)
        {
            startConferenceAsync(conferenceId, null, reqParams).awaitReply();
        }

        /// <summary>
        /// Asynchronous version; See {<seealso cref="startConference(string)"/> for reference}.
        /// </summary>
        /// <seealso cref="startConference()"/>
        /// <param name="listener">Callback listener for asynchronous requests; may be <c>null</c>.</param>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void startConference(string conferenceId, ConferenceCallbackListener listener, RequestParams reqParams)
        {
            startConferenceAsync(conferenceId, listener, reqParams);
        }

        /// <summary>
        /// Async Core function of startConference()
        /// </summary>
        /// <param name="listener">Callback listener for asynchronous requests; may be <c>null</c>.</param>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        private Communication.Request.RequestHandle startConferenceAsync(string conferenceId, ConferenceCallbackListener listener, RequestParams reqParams)
        {
            // Same identifier rule as deleteConference: null and empty are rejected with different
            // exception types before any request is built.
            if (String.IsNullOrEmpty(conferenceId))
            {
                if (conferenceId == null)
                {
                    throw new ArgumentNullException("ConferenceId must not be null.");
                }
                else
                {
                    throw new ArgumentException("ConferenceId must not be empty.");
                }
            }

            // Only the identifier is sent; whether the conference may start is decided by the
            // client.
            var req = new StartConferenceRequest();
            req.conferenceId = conferenceId;
            return sendConferenceRequest(req, listener, reqParams);
        }

        /// <summary>
        /// This method sends a StopConferenceRequest to ODC to stop an already running conference.
        /// </summary>
        /// <param name="conferenceId"> Unique identifier of the conference to be stopped.
        /// The parameter must not be null or empty!</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void stopConference(string conferenceId)
        {
            stopConference(conferenceId, null);
        }

        /// <summary>
        /// Synchronous version; See {<seealso cref="stopConference(string)"/> for reference}.
        /// </summary>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void stopConference(string conferenceId, RequestParams reqParams)
        {
            stopConferenceAsync(conferenceId, null, reqParams).awaitReply();
        }

        /// <summary>
        /// Asynchronous version; See {<seealso cref="stopConference(string)"/> for reference}.
        /// </summary>
        /// <seealso cref="stopConference()"/>
        /// <param name="listener">Callback listener for asynchronous requests; may be <c>null</c>.</param>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void stopConference(string conferenceId, ConferenceCallbackListener listener, RequestParams reqParams)
        {
            stopConferenceAsync(conferenceId, listener, reqParams);
        }

        /// <summary>
        /// Async Core function of stopConference()
        /// </summary>
        /// <param name="listener">Callback listener for asynchronous requests; may be <c>null</c>.</param>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        private Communication.Request.RequestHandle stopConferenceAsync(string conferenceId, ConferenceCallbackListener listener, RequestParams reqParams)
        {
            // Same identifier rule as the other conference id operations; nothing is sent for a
            // null or empty id.
            if (String.IsNullOrEmpty(conferenceId))
            {
                if (conferenceId == null)
                {
                    throw new ArgumentNullException("ConferenceId must not be null.");
                }
                else
                {
                    throw new ArgumentException("ConferenceId must not be empty.");
                }
            }

            // Only the identifier is sent.
            var req = new StopConferenceRequest();
            req.conferenceId = conferenceId;
            return sendConferenceRequest(req, listener, reqParams);
        }

        /// <summary>
        /// This method sends a StartConference2Request to ODC to start an already created conference with the
        /// ability to specify a voice conference route name for its conference room.
        /// </summary>
        /// <param name="conferenceId"> Unique identifier of the conference to be started.
        /// The parameter must not be null or empty!</param>
        /// <param name="type"> Is the type of the conference to start: <br>
        /// - "scheduled", instructs the client to start the conference taking care of the actual scheduled time
        /// slot already reserved and hence can only be conducted on the scheduled time (if isConducted==false),<br>
        /// - "instant", instructs the client to start the conference instantly, but currently not taking care
        /// of the actual scheduled time slot already reserved, if any. The conference will start immediately.
        /// However, the reserved timeslot is not changed and hence if the conference stops or the system
        /// receives the end signal defined by the voice bridge it will stop.</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void startConference2(string conferenceId, ConferenceType type)
        {
            startConference2(conferenceId, type, null);
        }

        /// <summary>
        /// Synchronous version; See {<seealso cref="startConference2(string, ConferenceType)"/> for reference}.
        /// </summary>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void startConference2(string conferenceId, ConferenceType type, RequestParams reqParams)
        {
            startConference2Async(conferenceId, type, null, reqParams).awaitReply();
        }

        /// <summary>
        /// Asynchronous version; See {<seealso cref="startConference2(string, ConferenceType)"/> for reference}.
        /// </summary>
        /// <seealso cref="startConference2()"/>
        /// <param name="listener">Callback listener for asynchronous requests; may be <c>null</c>.</param>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void startConference2(string conferenceId, ConferenceType type, ConferenceCallbackListener listener, RequestParams reqParams)
        {
            startConference2Async(conferenceId, type, listener, reqParams);
        }

        /// <summary>
        /// Async Core function of startConference2()
        /// </summary>
        /// <param name="listener">Callback listener for asynchronous requests; may be <c>null</c>.</param>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        private Communication.Request.RequestHandle startConference2Async(string conferenceId, ConferenceType type, ConferenceCallbackListener listener, RequestParams reqParams)
        {
            // The identifier is checked before the type is read, so a bad id is reported even when
            // the type is valid.
            if (String.IsNullOrEmpty(conferenceId))
            {
                if (conferenceId == null)
                {
                    throw new ArgumentNullException("ConferenceId must not be null.");
                }
                else
                {
                    throw new ArgumentException("ConferenceId must not be empty.");
                }
            }

            // Unlike StartConferenceRequest, this request also carries the conference type.
            var req = new StartConference2Request();
            req.conferenceId = conferenceId;
            // The enum is sent by its ToString name, so renaming a ConferenceType member changes
            // the string the client receives.
            req.conferenceType = type.ToString();
            return sendConferenceRequest(req, listener, reqParams);
        }

        /// <summary>
        /// This method sends a SaveConferenceRequest to ODC to save a conference the creator owns but which
        /// cannot yet be started (so it cannot be updated using update()).
        /// </summary>
        /// <param name="creatorAttributes"> Optional creator attributes for conference saving. May be null.</param>
        /// <param name="conferenceRecord"> Conference to be saved. The whole conference record should be
        /// set (at least the mandatory parts). Null values or structures may be overwritten with defaults.</param>
        /// <returns> The successfully saved conference is returned. This is especially important as saving
        /// may introduce changes to the conferenceRecord (especially if the whole record is not set
        /// including mandatory parts). Here: the created conferenceId.</returns>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public ConferenceRecord saveConference(ConferenceCreatorAttributes creatorAttributes, ConferenceRecord conferenceRecord)
        {
            return saveConference(creatorAttributes, conferenceRecord, null);
        }

        /// <summary>
        /// Synchronous version; See {<seealso cref="saveConference(ConferenceCreatorAttributes, ConferenceRecord)"/> for reference}.
        /// </summary>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        /// <returns> The successfully saved conference is returned.</returns>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public ConferenceRecord saveConference(ConferenceCreatorAttributes creatorAttributes, ConferenceRecord conferenceRecord, RequestParams reqParams)
        {
            SaveConferenceReply reply = (SaveConferenceReply)saveConferenceAsync(creatorAttributes, conferenceRecord, null, reqParams).awaitReply();
            // The returned record is the one from the reply, not the caller's input, because
            // saving can fill in values such as the conference id.
            return ConferenceRecordMapper.getInstance().mapToAPIObject(reply.conferenceRecord);
        }

        /// <summary>
        /// Asynchronous version; See {<seealso cref="saveConference(ConferenceCreatorAttributes, ConferenceRecord)"/> for reference}.
        /// </summary>
        /// <seealso cref="saveConference()"/>
        /// <param name="listener">Callback listener for asynchronous requests; may be <c>null</c>.</param>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void saveConference(ConferenceCreatorAttributes creatorAttributes, ConferenceRecord conferenceRecord, ConferenceCallbackListener listener, RequestParams reqParams)
        {
            saveConferenceAsync(creatorAttributes, conferenceRecord, listener, reqParams);
        }

        /// <summary>
        /// Async Core function of saveConference()
        /// </summary>
        /// <param name="listener">Callback listener for asynchronous requests; may be <c>null</c>.</param>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        private Communication.Request.RequestHandle saveConferenceAsync(ConferenceCreatorAttributes creatorAttributes, ConferenceRecord confRecord, ConferenceCallbackListener listener, RequestParams reqParams)
        {
            // Creator attributes must be non-null here too, even though the summary says they may
            // be null.
            if (creatorAttributes == null)
            {
                throw new ArgumentNullException("ConferenceCreatorAttributes must not be null.");
            }

            // The caller's record is validated as given, so a record whose participant array is
            // null is rejected; an empty array is accepted.
            validateConferenceRecord(confRecord);

            // Built only after both the creator attributes and the record have passed their
            // checks.
            var req = new SaveConferenceRequest();
            req.conferenceRecord = ConferenceRecordMapper.getInstance().mapToODCObject(confRecord);
            req.conferenceCreatorAttributes = ConferenceCreatorAttributeMapper.getInstance().mapToODCObject(creatorAttributes);
            return sendConferenceRequest(req, listener, reqParams);
        }

        /// <summary>
        /// This method sends a GetConferenceRequest to ODC to retrieve a single conference. Conferences are
        /// addressable under their unique identifiers (conferenceId). This info might be available from the
        /// calling application (e.g. via running UM apps or external notification).
        /// </summary>
        /// <param name="conferenceId"> Unique identifier of the conference to be retrieved.
        /// The parameter must not be null or empty!</param>
        /// <returns> The conference is returned.</returns>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public ConferenceRecord getConference(string conferenceId)
        {
            return getConference(conferenceId, null);
        }

        /// <summary>
        /// Synchronous version; See {<seealso cref="getConference(string)"/> for reference}.
        /// </summary>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        /// <returns> The conference is returned.</returns>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public ConferenceRecord getConference(string conferenceId, RequestParams reqParams)
        {
            GetConferenceReply reply = (GetConferenceReply)getConferenceAsync(conferenceId, null, reqParams).awaitReply();
            // The remote record is mapped to the API ConferenceRecord before being returned.
            return ConferenceRecordMapper.getInstance().mapToAPIObject(reply.conferenceRecord);
        }

        /// <summary>
        /// Asynchronous version; See {<seealso cref="getConference(string)"/> for reference}.
        /// </summary>
        /// <seealso cref="getConference()"/>
        /// <param name="listener">Callback listener for asynchronous requests; may be <c>null</c>.</param>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void getConference(string conferenceId, ConferenceCallbackListener listener, RequestParams reqParams)
        {
            getConferenceAsync(conferenceId, listener, reqParams);
        }

        /// <summary>
        /// Async Core function of getConference()
        /// </summary>
        /// <param name="listener">Callback listener for asynchronous requests; may be <c>null</c>.</param>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        private Communication.Request.RequestHandle getConferenceAsync(string conferenceId, ConferenceCallbackListener listener, RequestParams reqParams)
        {
            // Same identifier rule as the other operations; the check happens before a request
            // object is created.
            if (String.IsNullOrEmpty(conferenceId))
            {
                if (conferenceId == null)
                {
                    throw new ArgumentNullException("ConferenceId must not be null.");
                }
                else
                {
                    throw new ArgumentException("ConferenceId must not be empty.");
                }
            }

            // Only the identifier is sent.
            var req = new GetConferenceRequest();
            req.conferenceId = conferenceId;
            return sendConferenceRequest(req, listener, reqParams);
        }

        /// <summary>
        /// This method sends a GetConferencesRequest to ODC to retrieve the complete set of conferences known
        /// by the system. Conferences can be either confirmed or provisional.
        /// </summary>
        /// <returns> An array of conferences containing the updated fields.</returns>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public ConferenceRecord[] getConferences()
        {
            return getConferences(null);
        }

        /// <summary>
        /// Synchronous version; See {<seealso cref="getConferences()"/> for reference}.
        /// </summary>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        /// <returns> An array of conferences containing the updated fields.</returns>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public ConferenceRecord[] getConferences(RequestParams reqParams)
        {
            GetConferencesReply reply = (GetConferencesReply)getConferencesAsync(null, reqParams).awaitReply();
            // The whole array is mapped at once; an empty reply maps to whatever the mapper
            // returns for it.
            return ConferenceRecordMapper.getInstance().mapToAPIObject(reply.conferenceRecords);
        }

        /// <summary>
        /// Asynchronous version; See {<seealso cref="getConferences()"/> for reference}.
        /// </summary>
        /// <seealso cref="getConferences()"/>
        /// <param name="listener">Callback listener for asynchronous requests; may be <c>null</c>.</param>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void getConferences(ConferenceCallbackListener listener, RequestParams reqParams)
        {
            getConferencesAsync(listener, reqParams);
        }

        /// <summary>
        /// Async Core function of getConferences()
        /// </summary>
        /// <param name="listener">Callback listener for asynchronous requests; may be <c>null</c>.</param>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        private Communication.Request.RequestHandle getConferencesAsync(ConferenceCallbackListener listener, RequestParams reqParams)
        {
            // The request carries no filter; all conferences known to the client are returned.
            var req = new GetConferencesRequest();
            return sendConferenceRequest(req, listener, reqParams);
        }

        /// <summary>
        /// This window can be used to start a scheduled Conference to be saved and started later or to instant
        /// start a conference.The initial conference parameters (as participants) are set by directly
        /// passing phone numbers.
        /// </summary>
        /// <param name="phoneNumbers"> Array of phoneNumber objects that is to be added to the created conference
        /// (may be empty or null). Each String is turned into a ConferenceParticipant, that has the phone
        /// number set, as well as the role participant.</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void showScheduleConferenceWindow(string[] phoneNumbers)
        {
            showScheduleConferenceWindow(phoneNumbers, new RequestParams());
        }

        /// <summary>
        /// Synchronous version; See {<seealso cref="showScheduleConferenceWindow(string[])"/>}.
        /// </summary>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void showScheduleConferenceWindow(string[] phoneNumbers, RequestParams reqParams)
        {
            showScheduleConferenceWindowAsync(phoneNumbers, null, reqParams).awaitReply();
        }

        /// <summary>
        /// Asynchronous version; See {<seealso cref="showScheduleConferenceWindow(string[])"/>}.
        /// </summary>
        /// <seealso cref="showScheduleConferenceWindow(string[])"/>
        /// <param name="listener">Callback listener for asynchronous requests; may be <c>null</c>.</param>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        /// <exception cref="Common.Exception.UCClientException">See the specific subclasses/known expected
        /// reasons.</exception>
        public void showScheduleConferenceWindow(string[] phoneNumbers, ConferenceCallbackListener listener, RequestParams reqParams)
        {
            showScheduleConferenceWindowAsync(phoneNumbers, listener, reqParams);
        }

        /// <summary>
        /// Async Core function of showScheduleConferenceWindow()
        /// </summary>
        /// <param name="listener">Callback listener for asynchronous requests; may be <c>null</c>.</param>
        /// <param name="reqParams">Special request parameters; may be <c>null</c>.</param>
        private Communication.Request.RequestHandle showScheduleConferenceWindowAsync(string[] phoneNumbers, ConferenceCallbackListener listener, RequestParams reqParams)
        {
            // No validation is done for this window, unlike the ad-hoc window, so any array shape
            // reaches the client.
            var req = new ShowScheduleConferenceWindowRequest();
            // Phone numbers are passed through unchanged; null, an empty array and null entries
            // are not checked here.
            req.phoneNumbers = phoneNumbers;
            return sendConferenceRequest(req, listener, reqParams);
        }

        // Conference Event Handling
        /// <summary>
        /// Adds ConferenceEventListener the receiver for conference specific events.
        /// </summary>
        /// <param name="listener">the ConferenceEventListener</param>
        /// <exception cref="System.ArgumentNullException"> Is thrown if listener is null.</exception>
        public void addConferenceEventListener(ConferenceEventListener listener)
        {
            // A null listener is rejected before any state changes, so a failed call leaves the
            // current listener and subscription as they were.
            if (listener == null)
            {
                throw new System.ArgumentNullException("Conference Listener must not be null.");
            }
            // Only one listener is held; a later call replaces the earlier listener.
            this.listener = listener;
            // The subscription is stored so that removeConferenceEventListener can unsubscribe it.
            // Events of the ConferenceEvent group are routed to handleEvent on this instance.
            subscription = subscribe(typeof(ConferenceEvent), this);
        }

        /// <summary>
        /// Removes ConferenceEventListener from the list of listeners.
        /// </summary>
        /// <param name="listener"> the ConferenceEventListener</param>
        /// <exception cref="System.ArgumentNullException">> Is thrown if listener is null.</exception>
        public void removeConferenceEventListener(ConferenceEventListener listener)
        {
            // The argument must be non-null but is not compared with the registered listener; any
            // non-null value clears the current one.
            if (listener == null)
            {
                throw new System.ArgumentNullException("Conference Listener must not be null.");
            }

            // The listener is cleared before unsubscribing, so an event arriving in between is
            // ignored by handleEvent rather than delivered.
            this.listener = null;
            // Guards the case where remove is called without a prior add, when no subscription
            // exists.
            if (subscription != null)
            {
                unsubscribe(subscription);
            }

        }

        /// <summary>
        /// Receives conference related events and dispatch the event to the registered conference
        /// event listeners.
        /// </summary>
        /// <seealso cref="Siemens.NorsaRio.Sdk.Osc.Common.EventHandler.handleEvent(Event)"/>
        /// <param name="evt"></param>
        public void handleEvent(Event evt)
        {
            // With no listener registered, every event is dropped silently, including unknown
            // ones, which are then not logged.
            if (listener != null)
            {
                if (evt is ConferenceCreatedEvent)
                {
                    // Only the created event carries a full record, which is mapped to the API
                    // type; the other events pass just the conference id.
                    listener.onConferenceCreated(ConferenceRecordMapper.getInstance().mapToAPIObject((((ConferenceCreatedEvent)evt).conferenceRecord)));
                }
                else if (evt is ConferenceChangedEvent)
                {
                    listener.onConferenceChanged(((ConferenceChangedEvent)evt).conferenceId);
                }
                else if (evt is ConferenceDeletedEvent)
                {
                    listener.onConferenceDeleted(((ConferenceDeletedEvent)evt).conferenceId);
                }
                else if (evt is ConferenceStartedEvent)
                {
                    // The started event also forwards its start time alongside the id.
                    listener.onConferenceStarted(((ConferenceStartedEvent)evt).conferenceId, ((ConferenceStartedEvent)evt).startTime);
                }
                else if (evt is ConferenceStoppedEvent)
                {
                    listener.onConferenceStopped(((ConferenceStoppedEvent)evt).conferenceId);
                }
                else
                {
                    // Events in the group that match none of the known types are logged as
                    // warnings and not forwarded.
                    log.warning("Received unknown Event: " + evt.ToString());
                }
            }
        }

        /// <summary>
        /// Returns the class (ConferenceEvent) in the delegate library that represents the event group to
        /// subscribe to and receive events for.
        /// </summary>
        /// <returns>The Class (ConferenceEvent) object representing Conference related events.</returns>
        /// <seealso cref="Siemens.NorsaRio.Sdk.Osc.Common.AbstractDelegate.getEventGroupType()"/>
        protected override Type getEventGroupType()
        {
            // This type decides which event group the base class subscribes to; it matches the
            // type passed to subscribe in addConferenceEventListener.
            return typeof(ConferenceEvent);
        }

        /// <summary>
        /// This method creates a new ConferenceCallbackHandler (from given listener) for a conference
        /// request if a listener is available, else the request is sent without listener. Afterwards
        /// the request is sent.
        /// </summary>
        /// <param name="req"> must not be null or empty</param>
        /// <param name="listener"> If null, a synchronous version of the method is called</param>
        /// <param name="reqParams"></param>
        /// <returns> RequestHandle </returns>
        private Communication.Request.RequestHandle sendConferenceRequest(Siemens.OptiClient.RemoteControlObjects.Request req, ConferenceCallbackListener listener, RequestParams reqParams)
        {
            Communication.Request.RequestHandle requestHandle;
            // A non-null listener wraps the request in a ConferenceCallbackHandler so the reply is
            // delivered through callbacks; with null the plain send is used and the caller waits
            // on the returned handle.
            if (listener != null)
            {
                requestHandle = this.sendRequest(req, new ConferenceCallbackHandler(listener), reqParams);
            }
            else
            {
                requestHandle = this.sendRequest(req, reqParams);
            }
            // The handle is returned in both branches so synchronous wrappers can call awaitReply
            // on it.
            return requestHandle;
        }

        /*
         * Validates the given conference record for mandatory parameters and throws an exception if
         * structures are empty.
         */
        private void validateConferenceRecord(ConferenceRecord confRecord)
        {
            // Checks run in a fixed order and stop at the first failure, so the exception names
            // only the first missing part.
            if (confRecord == null)
            {
                // A null record is checked first so the getter calls below never run on null.
                throw new ArgumentNullException("ConferenceRecord must not be null.");
            }
            // Attributes are mandatory for every create, save and ad-hoc start that uses this
            // check.
            if (confRecord.getAttributes() == null)
            {
                throw new ArgumentNullException("ConferenceAttributes must not be null.");
            }
            // The voice conference part is mandatory; the web conference part is never checked and
            // may be null.
            if (confRecord.getVoiceConference() == null)
            {
                throw new ArgumentNullException("VoiceConference must not be null.");
            }
            // Only a null participant array fails; an empty array passes, and the elements
            // themselves are not inspected, so null entries reach the mapper.
            if (confRecord.getParticipant() == null)
            {
                throw new ArgumentNullException("ConferenceParticipant must not be null.");
            }
        }
    }
}
