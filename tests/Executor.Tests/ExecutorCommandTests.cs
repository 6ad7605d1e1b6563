using System;
using System.Linq;
using System.Threading;
using CommunicatorAPI;
using Microsoft.Win32;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.CallControl;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint;
using Siemens.NorsaRio.Sdk.Osc.Delegates.InstantMessaging;
using Siemens.NorsaRio.Sdk.Osc.Delegates.License;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen;
using Siemens.NorsaRio.Sdk.Osc.Executor;
using Siemens.NorsaRio.Sdk.Osc.Tasks;
using Siemens.NorsaRio.Sdk.Osc.UI.TellMeWhenSettings;
using Xunit;

namespace Executor.Tests
{
    /// <summary>
    /// The executor's commands against the stand-in desktop client. The stand-in refuses every
    /// licence, so a command run from its start ends at the licence check; the work after the
    /// check (fusionTaskCallback, the listeners and the delegate calls the tasks make once
    /// licensed) is driven directly.
    /// </summary>
    public class ExecutorCommandTests : IClassFixture<DesktopClient>
    {
        public ExecutorCommandTests(DesktopClient desktopClient)
        {
        }

        [Fact]
        public void LicenceCheckOfEveryCommandIsRefused()
        {
            // The call FusionClient.connect makes once connected; the refusal sends the command to
            // its "no connection" message.
            LicenseDelegate licenseDelegate = LicenseDelegateFactory.getInstance();

            Assert.Throws<SDKNotAuthorizedException>(() => licenseDelegate.getLicense("HiPathPridalor"));
        }

        [Fact]
        public void MakeCallPlacesTheCallOnTheLine()
        {
            EndpointDelegate endpoint = EndpointDelegateFactory.getInstance();

            // MakeCallTask.setupCall once licensed, for a number resolved to a single address.
            CallControlDelegateFactory.getInstance().makeCall("+49891234");

            CallCapabilityStatus release = endpoint.getCallCapabilities().Single(c => c.getCapability() == CallCapability.CAN_RELEASE);
            Assert.True(release.isEnabled());
            endpoint.releaseCall();
        }

        /// <summary>
        /// Outlook text whose number label is on the first line, as MakeCall gets it.
        /// </summary>
        [Fact]
        public void OutlookTextWithTheLabelOnTheFirstLineResolvesToItsNumber()
        {
            ContactList contacts = AddressResolver.getContacts("Business Phone: +49 89 1234", false);

            Assert.Equal(1, contacts.getCount());
            Assert.Equal("+49 89 1234", contacts.getContact(0).getPhoneAddress(0).getNumber());
        }

        /// <summary>
        /// An address with a plus sign and no tab goes to the Outlook 2010 parser, which must
        /// still come to an end.
        /// </summary>
        [Fact]
        public void AddressWithAPlusSignAndNoTabIsResolvedToAnEnd()
        {
            ContactList contacts = null;
            Thread resolver = new Thread(() => contacts = AddressResolver.getContacts("bob+work@example.com", false));
            resolver.IsBackground = true;
            resolver.Start();

            Assert.True(resolver.Join(10000), "the address resolution did not end");
            Assert.Equal(0, contacts.getCount());
        }

        [Fact]
        public void GroupChatTaskOpensTheChat()
        {
            // CreateGroupChatTask runs this task once licensed; MakeChat makes the same request.
            ResultListener listener = new ResultListener();
            new ChatTask("alice@example.com", null, listener).run();

            Assert.True(listener.Done.Wait(10000), "the chat task did not finish");
            Assert.Null(listener.Failure);
            Assert.Equal("alice@example.com", listener.Result);
            // The stand-in shows a chat window only once a chat was opened.
            InstantMessagingDelegateFactory.getInstance().showIMWindow();
        }

        [Fact]
        public void SetStatusBusySwitchesTheCommunicatorStatus()
        {
            Assert.Equal(MISTATUS.MISTATUS_ONLINE, new MessengerClass().MyStatus);

            new SetStatusTask("busy", null, null, null).execute();

            Assert.Equal(MISTATUS.MISTATUS_BUSY, new MessengerClass().MyStatus);
        }

        [Fact]
        public void DndOnSetsTheDeviceFeature()
        {
            EndpointDelegate endpoint = EndpointDelegateFactory.getInstance();

            // DndTask once connected, for "Dnd on".
            endpoint.setDeviceFeature(new DeviceFeatureStatus(DeviceFeature.ENABLE_DND, true));

            Assert.True(endpoint.getDeviceFeature(DeviceFeature.ENABLE_DND).isActive());
        }

        [Fact]
        public void TellMeWhenOkCreatesTheObservation()
        {
            TellMeWhenDelegate tellMeWhen = TellMeWhenDelegateFactory.getInstance();
            TellMeWhenSettingsCallback callback = new Siemens.NorsaRio.Sdk.Osc.Executor.TellMeWhenCallbackListener(tellMeWhen, PresenceDelegateFactory.getInstance(), "alice@system", "Alice", "+4989700");

            // What TellMeWhenTask's dialog reports for "call me when Alice's phone is available".
            callback.onTellMeWhenOk(null, FormTellMeWhenSettings.ActionType.ACTION_CALLME, FormTellMeWhenSettings.VoiceStatus.VOICE_STATUS_AVAILABLE, 30);

            Assert.Single(tellMeWhen.getObservations(), o => o.getObservedUser() == "alice@system");
        }

        [Fact]
        public void ListConferenceShowsTheConferenceWindow()
        {
            // fusionTaskCallback reports a failure in a message box, which cannot open here, so
            // a failed request fails the test.
            new LicensedListConferenceTask().RunCallback();
        }

        [Fact]
        public void ReducedPhoneNumberKeepsOnlyTheDigits()
        {
            Assert.Equal("49897001", TellMeWhenTask.reducePhoneNumber("+49%20(89)%20700-1"));
        }

        [Fact]
        public void RegisterUriSchemeMakesTheExecutorTheHandlerOfEachScheme()
        {
            // Present on every Windows installation; under Mono the registry starts empty.
            Registry.CurrentUser.CreateSubKey("Software\\Classes").Close();
            Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\Shell").Close();

            new FusionCommandExecutor().execute(new[] { "-registerurischeme" });

            foreach (string scheme in new[] { "tel", "dial", "dialto", "im", "chat", "chatto", "xmpp", "pridalor" })
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\Classes\\" + scheme))
                {
                    Assert.Equal("URL:" + scheme + " Protocol", key.GetValue(""));
                    Assert.Equal("", key.GetValue("URL Protocol"));
                }
                using (RegistryKey command = Registry.CurrentUser.OpenSubKey("Software\\Classes\\" + scheme + "\\shell\\open\\command"))
                {
                    Assert.EndsWith("\" \"%1\"", (string)command.GetValue(""));
                }
                using (RegistryKey choice = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\Shell\\Associations\\UrlAssociations\\" + scheme + "\\UserChoice"))
                {
                    Assert.Equal("fusionexecutor", choice.GetValue("Progid"));
                }
            }
        }

        private class LicensedListConferenceTask : ListConferenceTask
        {
            public LicensedListConferenceTask() : base(null, null, null, null)
            {
            }

            public void RunCallback()
            {
                fusionTaskCallback();
            }
        }

        private class ResultListener : TaskExecutionListener
        {
            public readonly ManualResetEventSlim Done = new ManualResetEventSlim(false);
            public object Result;
            public Exception Failure;

            public void onExecutionSucceeded(object result)
            {
                Result = result;
                Done.Set();
            }

            public void onExecutionFailed(Exception e)
            {
                Failure = e;
                Done.Set();
            }

            public void onExecutionStopped(int attempts)
            {
                Done.Set();
            }
        }
    }
}
