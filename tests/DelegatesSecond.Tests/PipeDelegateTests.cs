/*
 * Tests each SDK delegate as a host obtains it from its factory, with the implementation talking
 * over the pipe to the desktop client that OdcFixture provides for the "Odc" collection. Most
 * tests register a recorder or callback, trigger one action, and then block on an Arrival value
 * that the callback fills. Arrival also lets a test check that an event never came. Listeners and
 * filters are removed, and device state is reset, in finally blocks, because every test in the
 * collection shares the same delegates and client. OrEmpty covers arrays that come back null when
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.AppShare;
using Siemens.NorsaRio.Sdk.Osc.Delegates.BCom;
using Siemens.NorsaRio.Sdk.Osc.Delegates.CallControl;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Conference;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Configuration;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Contact;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Escape;
using Siemens.NorsaRio.Sdk.Osc.Delegates.ExtendedView;
using Siemens.NorsaRio.Sdk.Osc.Delegates.InstantMessaging;
using Xunit;
using BComConnection = Siemens.NorsaRio.Sdk.Osc.Delegates.BCom.Connection;
using CallFeature = Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint.CallFeature;
using CallFeatureStatusMapper = Siemens.NorsaRio.Sdk.Osc.Odc.Endpoint.CallFeatureStatusMapper;
using Contact = Siemens.NorsaRio.Sdk.Osc.Delegates.Common.Contact;

namespace DelegatesSecond.Tests
{
    /// <summary>
    /// Each delegate as a host gets it: from its factory, which creates the implementation named
    /// in PridaLorSdk.Configuration.xml; the implementation talks over the pipe to the stand-in
    /// desktop client.
    /// </summary>
    [Collection("Odc")]
    public class PipeDelegateTests
    {
        /// <summary>
        /// Taking the fixture as a parameter makes xUnit create and share it for the collection.
        /// The body is empty because the tests reach the client only through the factories.
        /// </summary>
        public PipeDelegateTests(OdcFixture odc)
        {
        }

        [Fact]
        public void CallMadeShowsUpAsConnectedCallWithItsEvents()
        {
            CallControlDelegate callControl = CallControlDelegateFactory.getInstance();
            BComDelegate bcom = BComDelegateFactory.getInstance();
            EndpointDelegate endpoint = EndpointDelegateFactory.getInstance();
            ConnectionRecorder connections = new ConnectionRecorder();
            // The listener and filter are set before makeCall, so the initiated event cannot fire
            // before anyone hears it.
            bcom.addBComEventListener(connections);
            bcom.setConnectionEventFilter(new[] { ConnectionEventType.TYPE_INITIATED, ConnectionEventType.TYPE_CONNECTED });
            try
            {
                // The SDK drops the '/' and '\' a number may be written with.
                callControl.makeCall("+49/89\\7001");

                // The called number is expected with the slashes and backslash removed, leaving
                // only digits after the plus.
                BComConnection connected = connections.Connected.Wait();
                Assert.Equal("+49897001", connected.getCalledParty().getNumber());
                // Both events must describe the same connection, matched by connection id.
                Assert.Equal(connections.Initiated.Wait().getConnectionId(), connected.getConnectionId());
                // While the call is up, releasing it must be offered as an enabled capability.
                Assert.Contains(endpoint.getCallCapabilities(), c => c.getCapability() == CallCapability.CAN_RELEASE && c.isEnabled());
            }
            finally
            {
                // Releasing in finally keeps a failed assertion from leaving a call up for the
                // next test.
                endpoint.releaseCall();
                bcom.deleteConnectionEventFilter();
                bcom.removeBComEventListener(connections);
            }
            // Checked after finally, so the capability must have turned off once the call was
            // released.
            Assert.DoesNotContain(endpoint.getCallCapabilities(), c => c.getCapability() == CallCapability.CAN_RELEASE && c.isEnabled());
        }

        [Fact]
        public void ConnectionEventFilterLetsOnlyItsTypesThrough()
        {
            BComDelegate bcom = BComDelegateFactory.getInstance();
            EndpointDelegate endpoint = EndpointDelegateFactory.getInstance();
            ConnectionRecorder connections = new ConnectionRecorder();
            bcom.addBComEventListener(connections);
            bcom.setConnectionEventFilter(new[] { ConnectionEventType.TYPE_TERMINATED });
            try
            {
                // The first argument is the called party and the second the calling party, as the
                // assertions on 7002 and 7000 show.
                CallControlDelegateFactory.getInstance().makeCall("7002", "7000");
                endpoint.releaseCall();

                BComConnection terminated = connections.Terminated.Wait();
                Assert.Equal("7002", terminated.getCalledParty().getNumber());
                Assert.Equal("7000", terminated.getCallingParty().getNumber());
                // These are checked only after Terminated has arrived, so any initiated or
                // connected event that got past the filter would already have been recorded.
                Assert.False(connections.Initiated.Arrived);
                Assert.False(connections.Connected.Arrived);
            }
            finally
            {
                bcom.deleteConnectionEventFilter();
                bcom.removeBComEventListener(connections);
            }
        }

        [Fact]
        public void ConnectionEventFilterRefusesAllTogetherWithOtherTypes()
        {
            BComDelegate bcom = BComDelegateFactory.getInstance();

            // TYPE_ALL may not be combined with another type; the delegate is expected to reject
            // the array with its own exception type.
            Assert.Throws<BComDelegateException>(() => bcom.setConnectionEventFilter(new[] { ConnectionEventType.TYPE_ALL, ConnectionEventType.TYPE_BUSY }));
        }

        [Fact]
        public void ShowCallControlWindowReportsTheOpenedWindow()
        {
            Arrival<string> title = new Arrival<string>();
            // A failed result is turned into "failed: " plus its cause, so Wait still returns and
            // the assertion shows the cause instead of blocking.
            CallControlListener listener = new CallControlListener { Window = title };

            CallControlDelegateFactory.getInstance().showCallControlWindow(listener, new RequestParams());

            Assert.Equal("Call Control", title.Wait());
            // ProcessId is assigned before Window.Set in the callback, so it already holds the
            // reported value once Wait returns.
            Assert.NotEqual(0, listener.ProcessId);
        }

        [Fact]
        public void CallControlListenerReplacedByAnotherHearsEachEventOnce()
        {
            CallControlDelegate callControl = CallControlDelegateFactory.getInstance();
            VoiceMailRecorder first = new VoiceMailRecorder();
            VoiceMailRecorder second = new VoiceMailRecorder();
            callControl.addCallControlEventListener(first);
            // The test expects this second registration to take the place of the first rather than
            // add to it.
            callControl.addCallControlEventListener(second);
            try
            {
                callControl.showVoiceMailAccessWindow();

                // The count reported after the voice mail window opens is expected to be 0.
                Assert.Equal(0, second.Changed.Wait());
                // A second delivery of the same event would follow at once on the same thread.
                Thread.Sleep(500);
                // Calls is incremented with Interlocked, so the count is exact even if callbacks
                // run on other threads.
                Assert.Equal(1, second.Calls);
                Assert.Equal(0, first.Calls);
            }
            finally
            {
                // Only the second listener is removed, since the first is expected to be no longer
                // registered.
                callControl.removeCallControlEventListener(second);
            }
        }

        [Fact]
        public void DeviceFeatureSetIsReportedAndReadBack()
        {
            EndpointDelegate endpoint = EndpointDelegateFactory.getInstance();
            EndpointRecorder events = new EndpointRecorder();
            endpoint.addEndpointEventListener(events);
            try
            {
                endpoint.setDeviceFeature(new DeviceFeatureStatus(DeviceFeature.DO_NOT_DISTURB, true));

                // The getter must reflect the new state right after the setter returns, without
                // waiting for the event.
                Assert.True(endpoint.getDeviceFeature(DeviceFeature.DO_NOT_DISTURB).isActive());
                // EndpointRecorder keeps only active statuses, so this Wait is not satisfied by an
                // inactive report.
                DeviceFeatureStatus changed = events.DeviceFeature.Wait();
                Assert.Equal(DeviceFeature.DO_NOT_DISTURB, changed.getFeature());
                Assert.True(changed.isActive());
                // The second form comes as "DEVICE_FEATURE_DONOTDISTURB"=True and maps to the same.
                Assert.Contains(endpoint.getDeviceFeatures2(), f => f.getFeature() == DeviceFeature.DO_NOT_DISTURB && f.isActive());
                // SILENCE, which was never set, is expected among the features and inactive.
                Assert.Contains(endpoint.getDeviceFeatures2(), f => f.getFeature() == DeviceFeature.SILENCE && !f.isActive());
            }
            finally
            {
                // Turning do-not-disturb off again restores the shared client for later tests.
                endpoint.setDeviceFeature(new DeviceFeatureStatus(DeviceFeature.DO_NOT_DISTURB, false));
                endpoint.removeEndpointEventListener(events);
            }
        }

        [Fact]
        public void AudioChannelVolumeSetIsReadBackOnItsDevice()
        {
            EndpointDelegate endpoint = EndpointDelegateFactory.getInstance();

            endpoint.setAudioChannelVolume(new Volume(AudioChannel.HANDSET_OUTPUT, 70));

            // The volume is read through the device channel CHANNEL_HANDSET but comes back
            // labelled HANDSET_OUTPUT with the value 70 just set.
            Volume handset = endpoint.getAudioChannelVolume(AudioChannel.CHANNEL_HANDSET);
            Assert.Equal(AudioChannel.HANDSET_OUTPUT, handset.getAudioChannel());
            Assert.Equal(70, handset.getVolume());
            // The hands-free output was not touched and is expected at 50.
            Assert.Contains(endpoint.getAudioChannels(), v => v.getAudioChannel() == AudioChannel.HANDSFREE_OUTPUT && v.getVolume() == 50);
        }

        [Fact]
        public void CallFeatureStatusPropertyMapsBackToItsFeature()
        {
            // Round-trips MUTE=true through the desktop client's property form and back; both the
            // feature and its state must survive.
            CallFeatureStatus mapped = CallFeatureStatusMapper.mapToAPIObject(CallFeatureStatusMapper.mapToODCProperty(new CallFeatureStatus(CallFeature.MUTE, true)));

            Assert.Equal(CallFeature.MUTE, mapped.getFeature());
            Assert.True(mapped.isActive());
        }

        [Fact]
        public void ConferenceSavedCanBeListedAndDeleted()
        {
            ConferenceDelegate conferences = ConferenceDelegateFactory.getInstance();
            ConferenceRecorder events = new ConferenceRecorder();
            conferences.addConferenceEventListener(events);
            try
            {
                ConferenceRecord record = new ConferenceRecord(
                    new ConferenceAttributes("Weekly sync", "Team call", "2026-12-14T09:00:00Z", 30, false, false, false),
                    new VoiceConference(false, VoiceConference.CallOutMode.ACCEPT_REJECT),
                    new[] { new ConferenceParticipant("ann@example.com", ConferenceParticipant.ParticipantRole.STANDARD, "ann", ConferenceParticipant.ParticipantType.NORMAL, "Ann", "en") });

                // The first argument is a ConferenceCreatorAttributes built from true; the
                // returned record must carry a server-assigned ID.
                ConferenceRecord saved = conferences.saveConference(new ConferenceCreatorAttributes(true), record);

                string id = saved.getAttributes().getID();
                Assert.False(string.IsNullOrEmpty(id));
                // The created event must carry the same ID as the saved record.
                Assert.Equal(id, events.Created.Wait().getAttributes().getID());
                // Exactly one listed conference must have this ID, and its title and first
                // participant must match what was saved.
                ConferenceRecord listed = Assert.Single(conferences.getConferences(), c => c.getAttributes().getID() == id);
                Assert.Equal("Weekly sync", listed.getAttributes().getTitle());
                Assert.Equal("ann@example.com", listed.getParticipant()[0].getEmailAddress());

                conferences.deleteConference(id);

                Assert.Equal(id, events.Deleted.Wait());
                // Once the last conference is gone the list may come back null, hence OrEmpty.
                Assert.DoesNotContain(OrEmpty(conferences.getConferences()), c => c.getAttributes().getID() == id);
            }
            finally
            {
                conferences.removeConferenceEventListener(events);
            }
        }

        [Fact]
        public void WebConferenceProvidersAreThoseOfTheAvailableTypes()
        {
            ConferenceDelegate conferences = ConferenceDelegateFactory.getInstance();

            // The test relies on at least one available provider type.
            int[] types = conferences.getAvailableWebConferenceProviderTypes();

            WebConferenceProvider provider = Assert.Single(conferences.getConfiguredWebConferenceProviderInstances(types[0]));
            Assert.True(provider.isEnabled());
            Assert.Equal(types[0], provider.getProviderType());
            // The next type number up is expected to have no configured provider.
            Assert.Empty(OrEmpty(conferences.getConfiguredWebConferenceProviderInstances(types[0] + 1)));
        }

        [Fact]
        public void ExternalConfigurationPutIsConfirmedAndReadBack()
        {
            ConfigurationDelegate configuration = ConfigurationDelegateFactory.getInstance();
            ConfigurationRecorder events = new ConfigurationRecorder();
            configuration.addConfigurationEventListener(events);
            try
            {
                // The byte values are compared element by element after the round trip, including
                // a leading 0.
                Dictionary<string, byte[]> settings = new Dictionary<string, byte[]>
                {
                    { "dialPrefix", new byte[] { 0, 9 } },
                    { "ringTone", new byte[] { 42 } }
                };

                // The call returns true, and the success event then names the plugin.
                Assert.True(configuration.putExternalConfiguration("secondHalfPlugin", settings));

                Assert.Equal("secondHalfPlugin", events.PutSucceeded.Wait());
                Dictionary<string, byte[]> read = configuration.getExternalConfiguration("secondHalfPlugin");
                Assert.Equal(new byte[] { 0, 9 }, read["dialPrefix"]);
                Assert.Equal(new byte[] { 42 }, read["ringTone"]);
                // Exactly the two keys put must come back, no more.
                Assert.Equal(2, read.Count);
            }
            finally
            {
                // The remove method takes no listener argument.
                configuration.removeConfigurationEventListener();
            }
        }

        [Fact]
        public void ContactAddedCanBeFoundByNumberUntilDeleted()
        {
            ContactDelegate contacts = ContactDelegateFactory.getInstance();
            // The phone number is stored with spaces, parentheses and a hyphen. The searches below
            // use the bare digits "+49897007123", so the lookup is expected to ignore that
            // formatting.
            Contact contact = new Contact(null, "", "", "", "", null,
                new Person(Person.Gender.FEMALE, "", "", "Eva Miller", "Eva", "Miller", "", ""),
                new PostalAddress("Example Ltd", "Sales", "", "", "Munich", "80331", "Main Street 1", "", "DE", ""),
                new List<IMAddress> { new IMAddress("ImAddress", "eva@example.com") }, new List<EmailAddress>(),
                new List<PhoneAddress> { new PhoneAddress(CommunicationAddress.AddressType.BUSINESS, "Business", "+49 (89) 7007-123") },
                null, null);

            ContactId id = contacts.addContact(contact);

            // Exactly one match is expected, with the id that addContact returned.
            Contact found = Assert.Single(contacts.findContactByNumber("+49897007123", 10, null));
            Assert.Equal(id.getId(), found.getContactId().getId());
            Assert.Equal("Miller", found.getPerson().getLastName());

            // Saving the found contact unchanged must keep its IM address.
            contacts.modifyContact(found);
            Contact saved = Assert.Single(contacts.findContactByNumber("+49897007123", 10, null));
            Assert.Equal("eva@example.com", Assert.Single(saved.getIMAddressList()).getAddress());

            contacts.deleteContact(id);

            // After deletion the search may return null, hence OrEmpty.
            Assert.Empty(OrEmpty(contacts.findContactByNumber("+49897007123", 10, null)));
        }

        [Fact]
        public void FindContactRefusesAnEmptyNumberBeforeAsking()
        {
            ContactDelegate contacts = ContactDelegateFactory.getInstance();

            // Both an empty number and a second argument of 0 must be refused with
            // ArgumentException, before any request is sent.
            Assert.Throws<ArgumentException>(() => contacts.findContactByNumber("", 10, null));
            Assert.Throws<ArgumentException>(() => contacts.findContactByNumber("123", 0, null));
        }

        [Fact]
        public void ChatOpensWithAnImAddressOnly()
        {
            InstantMessagingDelegate im = InstantMessagingDelegateFactory.getInstance();
            Arrival<ExecutionResult> created = new Arrival<ExecutionResult>();

            // The callback reports the outcome of opening the session through Created.
            im.createIMSession("bob@example.com", "Lunch", new ImListener { Created = created }, new RequestParams());

            Assert.True(created.Wait().isSuccessful());
            im.showIMWindow();
            Assert.Throws<SDKRequestFailedException>(() => im.createIMSession("bob"));
        }

        [Fact]
        public void AppShareSessionInvitesThePartner()
        {
            AppShareDelegate appShare = AppShareDelegateFactory.getInstance();
            Arrival<ExecutionResult> created = new Arrival<ExecutionResult>();
            AppShareListener listener = new AppShareListener { Created = created };

            // The listener receives the session GUID and participant URL through the callback.
            appShare.createSession("bob@example.com", listener, new RequestParams());

            Assert.True(created.Wait().isSuccessful());
            Assert.False(string.IsNullOrEmpty(listener.GUID));
            // The participant URL must contain the session GUID and end with the partner address
            // URL-encoded, so "@" becomes "%40".
            Assert.Contains(listener.GUID, listener.ParticipantURL);
            Assert.EndsWith("partner=bob%40example.com", listener.ParticipantURL);
            // A session with a master URL is the server's own, not Lync's.
            Assert.False(listener.LyncProvider);
        }

        [Fact]
        public void EscapeKeepsThePropertiesOfItsFeature()
        {
            EscapeDelegate escape = EscapeDelegateFactory.getInstance();
            Arrival<EscapeData> notified = new Arrival<EscapeData>();
            EscapeListener listener = new EscapeListener { Escaped = notified };
            escape.addEscapeEventListener(listener);
            try
            {
                // The "set" call stores mode=night for feature 17.
                escape.escape(new EscapeData(17, "set", new[] { new Property("mode", "night") }));

                // The "get" answer must hold both the stored mode and the level sent with it, so
                // properties of a feature persist across escape calls.
                EscapeData answer = escape.escape(new EscapeData(17, "get", new[] { new Property("level", "2") }));

                Assert.Equal(17, answer.getFeature());
                Assert.Contains(answer.getProperties(), p => p.getKey() == "mode" && p.getValue() == "night");
                Assert.Contains(answer.getProperties(), p => p.getKey() == "level" && p.getValue() == "2");
                // The first notification the listener received must be for feature 17.
                EscapeData first = notified.Wait();
                Assert.Equal(17, first.getFeature());
            }
            finally
            {
                escape.removeEscapeEventListener(listener);
            }
        }

        [Fact]
        public void ExtendedViewWindowOpensOnTheTabAsked()
        {
            Arrival<string> title = new Arrival<string>();

            ExtendedViewDelegateFactory.getInstance().showExtendedViewWindow("Team", 10, 20, new ExtendedViewListener { Window = title }, new RequestParams());

            // The title is expected to combine the tab name and the two coordinates, giving "Team
            // at 10,20".
            Assert.Equal("Extended View - Team at 10,20", title.Wait());
        }

        /// <summary>
        /// An empty array crosses the pipe as no element at all and so arrives as null.
        /// </summary>
        private static T[] OrEmpty<T>(T[] array)
        {
            // Returns the array itself when present, so only null becomes a new zero-length array.
            return array ?? new T[0];
        }

        #region Listeners

        /// <summary>
        /// Only the initiated, connected and terminated callbacks record anything; the rest are
        /// empty because no test waits on them.
        /// </summary>
        private class ConnectionRecorder : BComEventListener
        {
            public readonly Arrival<BComConnection> Initiated = new Arrival<BComConnection>();
            public readonly Arrival<BComConnection> Connected = new Arrival<BComConnection>();
            public readonly Arrival<BComConnection> Terminated = new Arrival<BComConnection>();

            public void onInitiated(BComConnection connection) { Initiated.Set(connection); }
            public void onConnected(BComConnection connection) { Connected.Set(connection); }
            public void onTerminated(BComConnection connection) { Terminated.Set(connection); }
            public void onAlerting(BComConnection connection) { }
            public void onBusy(BComConnection connection) { }
            public void onFailed(BComConnection connection) { }
            public void onDialTone(BComConnection connection) { }
            public void onHeld(BComConnection connection) { }
            public void onRingback(BComConnection connection) { }
            public void onTransferPending(BComConnection connection) { }
            public void onMoved(BComConnection connection) { }
            public void onDisplayInfoChanged(BComConnection connection) { }
        }

        private class CallControlListener : CallControlCallbackAdapter
        {
            public Arrival<string> Window;
            public long ProcessId;

            public override void onShowCallControlWindow(ExecutionResult result, string windowTitle, long windowHandle, long processId, object context)
            {
                ProcessId = processId;
                // A failed result is reported through the same Arrival as "failed: " plus its
                // cause, so the test never blocks on a failure.
                Window.Set(result.isSuccessful() ? windowTitle : "failed: " + result.getCause());
            }
        }

        private class VoiceMailRecorder : CallControlEventListener
        {
            public readonly Arrival<int> Changed = new Arrival<int>();
            public int Calls;

            public void onNumberOfUnhearedVoiceMailsChanged(int numberOfUnhearedVoiceMails)
            {
                // The count is raised before Set, so a test woken by Changed already sees this
                // call counted.
                Interlocked.Increment(ref Calls);
                Changed.Set(numberOfUnhearedVoiceMails);
            }
        }

        private class EndpointRecorder : EndpointEventListener
        {
            public readonly Arrival<DeviceFeatureStatus> DeviceFeature = new Arrival<DeviceFeatureStatus>();

            public void onDeviceFeatureStatusChanged(DeviceFeatureStatus status)
            {
                // Inactive reports are dropped, so the wait in
                // DeviceFeatureSetIsReportedAndReadBack only sees the switch to active.
                if (status.isActive())
                {
                    DeviceFeature.Set(status);
                }
            }

            public void onDeviceCapabilitiesChanged(DeviceCapabilityStatus[] capabilities) { }
            public void onCallFeatureStatusChanged(CallFeatureStatus status) { }
            public void onCallCapabilitiesChanged(CallCapabilityStatus[] capabilities) { }
            public void onCallInformation(CallInformation info) { }
            public void onAudioChannelAdded(Volume volume) { }
            public void onAudioChannelDeleted(Volume volume) { }
            public void onAudioChannelVolumeChanged(Volume volume) { }
        }

        private class ConferenceRecorder : ConferenceEventListener
        {
            public readonly Arrival<ConferenceRecord> Created = new Arrival<ConferenceRecord>();
            public readonly Arrival<string> Deleted = new Arrival<string>();

            public void onConferenceCreated(ConferenceRecord conference) { Created.Set(conference); }
            public void onConferenceDeleted(string conferenceId) { Deleted.Set(conferenceId); }
            public void onConferenceChanged(string conferenceId) { }
            public void onConferenceStarted(string conferenceId, string startTime) { }
            public void onConferenceStopped(string conferenceId) { }
        }

        private class ConfigurationRecorder : ConfigurationEventListener
        {
            public readonly Arrival<string> PutSucceeded = new Arrival<string>();

            public void onPutExternalConfigurationSucceeded(string pluginName) { PutSucceeded.Set(pluginName); }
            public void onPutExternalConfigurationFailed(string pluginName) { }
            public void onExternalConfigurationChanged(string pluginName, Dictionary<string, byte[]> externalConfig) { }
        }

        private class ImListener : InstantMessagingCallbackAdapter
        {
            public Arrival<ExecutionResult> Created;

            public override void onCreateIMSession(ExecutionResult result, object context) { Created.Set(result); }
        }

        private class AppShareListener : AppShareCallbackAdapter
        {
            public Arrival<ExecutionResult> Created;

            public override void onCreateSession(ExecutionResult result, object context) { Created.Set(result); }
        }

        private class EscapeListener : EscapeEventListener
        {
            public Arrival<EscapeData> Escaped;

            public void onEscape(EscapeData data) { Escaped.Set(data); }
        }

        private class ExtendedViewListener : ExtendedViewCallbackAdapter
        {
            public Arrival<string> Window;

            public override void onShowExtendedViewWindow(ExecutionResult result, string windowTitle, long windowHandle, long processId, object context)
            {
                // A failure is reported as "failed: " plus its cause, so the title assertion shows
                // the reason.
                Window.Set(result.isSuccessful() ? windowTitle : "failed: " + result.getCause());
            }
        }

        #endregion
    }
}
