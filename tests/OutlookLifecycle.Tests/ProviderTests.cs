/*
 * Drives the add-in's provider singletons the way its buttons and menus do, against the desktop
 * client the Host fixture starts. Each test calls onPridaLorAvailable or an action on a provider.
 * It then polls with Host.WaitFor, since the provider's values change only some time after the
 * call returns. Dialogs and popups are built on an STA thread or the add-in's UI thread and
 * clicked through Invoke. One test writes the lifecycle manager's private availability field by
 * reflection and resets it in finally. Two private helpers serve as a lifecycle-dependent form and
 * as a task listener.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using Siemens.NorsaRio.Sdk.Osc.Delegates.CallControl;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Conference;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Target;
using Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen;
using Siemens.NorsaRio.Sdk.Osc.Tasks;
using Siemens.NorsaRio.Sdk.Osc.UI.TellMeWhenSettings;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.MTSupport;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Provider;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Provider.Forms;
using Xunit;

namespace OutlookLifecycle.Tests
{
    /// <summary>
    /// The providers the add-in's buttons and menus use (started with the add-in, see Host). Each is
    /// told that the desktop client is available, which the lifecycle manager tells it once the
    /// licence is granted (the stand-in refuses it): what follows is the provider's work behind the
    /// licence check.
    /// </summary>
    [Collection("Host")]
    public class ProviderTests
    {
        /// <summary>
        /// The shared Host fixture. It holds the lifecycle manager and the log whose messages the
        /// tests count.
        /// </summary>
        private readonly Host host;

        public ProviderTests(Host host)
        {
            this.host = host;
        }

        [Fact]
        public void OwnPresenceStateLocationAndTextAreSet()
        {
            PresenceProvider presence = PresenceProvider.getInstance();
            presence.onPridaLorAvailable();
            // Each setter below is followed by its own wait, so each change is seen by the
            // provider before the next one starts.
            Host.WaitFor(() => presence.getUserPresenceInfo() != null);

            presence.setUserPresenceState(PridaLorUserPresenceState.USER_STATUS_BUSY);
            Host.WaitFor(() => presence.getUserPresenceState().getID() == PridaLorUserPresenceState.USER_STATUS_BUSY_ID);
            presence.setUserPresenceLocation("Lab");
            Host.WaitFor(() => presence.getUserPresenceLocation() == "Lab");
            presence.setUserPresenceStatusText("Back at three");
            Host.WaitFor(() => presence.getUserPresenceStatusText() == "Back at three");
        }

        [Fact]
        public void TargetsAreListedSelectedAndConfigured()
        {
            TargetProvider targets = TargetProvider.getInstance();
            targets.onPridaLorAvailable();
            Host.WaitFor(() => targets.isTargetInfoAvailable());
            // Assert.Equal compares the key sequence, so the three device names must come in this
            // order.
            Assert.Equal(new[] { "Desk phone", "Mobile", "Softphone" }, targets.getDevices().Keys);

            string mobile = targets.getTargetId("Mobile");
            targets.setPreferredTarget(new PreferredTarget(mobile, true, mobile, true));
            // The wait reads the preferred target back from the provider and checks only its
            // incoming target ID.
            Host.WaitFor(() => targets.getPreferredTarget().getIncomingTargetID() == mobile);

            // The target configuration button's task: the desktop client opens its window.
            Outcome configured = new Outcome();
            new ShowTargetConfigWindowTask(configured).run();
            // Waits up to ten seconds for the success callback. A failure or stop callback leaves
            // the event unset, so the assert fails once the time is up.
            Assert.True(configured.Succeeded.Wait(10000));
        }

        [Fact]
        public void TellMeWhenObservationIsCreatedListedAndDeleted()
        {
            TellMeWhenProvider tellMeWhen = TellMeWhenProvider.getInstance();
            ICommunicationAddress bob = new Siemens.NorsaRio.Sdk.Osc.Communication.CommunicationAddress(new List<PhoneNumber>(), "bob@example.com", "bob@example.com", "bob", "Bob");

            // The dialog asks what to watch for; the user confirms its defaults.
            Thread dialogThread = new Thread(() => tellMeWhen.createObservation("bob", bob));
            // The settings dialog is a WinForms form and needs a single-threaded apartment.
            // createObservation returns only after the dialog closes, which is why Join follows
            // the click.
            dialogThread.SetApartmentState(ApartmentState.STA);
            dialogThread.Start();
            Form dialog = null;
            // The assignment inside the predicate keeps the form that was found, for the Invoke
            // below.
            Host.WaitFor(() => (dialog = Application.OpenForms.OfType<FormTellMeWhenSettings>().FirstOrDefault()) != null);
            // Invoke runs the click on the dialog's own thread, as WinForms requires for its
            // controls.
            dialog.Invoke((Action)(() => ((Button)dialog.AcceptButton).PerformClick()));
            dialogThread.Join();

            // The provider refreshes its list at most every 30 s: the refresh after the creation lists it.
            Host.WaitFor(() => tellMeWhen.getObservations() != null && tellMeWhen.getObservations().Any(o => o.getObservedUser() == "bob"));
            tellMeWhen.onPridaLorAvailable();
            string id = tellMeWhen.getObservations().First(o => o.getObservedUser() == "bob").getId();
            tellMeWhen.deleteObservations(new[] { id });
            // The check reads the delegate's list rather than the provider's cached one, and a
            // null answer counts as empty.
            Assert.DoesNotContain(TellMeWhenDelegateFactory.getInstance().getObservations() ?? new Observation[0], o => o.getId() == id);
        }

        [Fact]
        public void TellMeWhenPopupCallsAndCloses()
        {
            // As the tell-me-when provider shows it when a watched contact becomes available.
            TellMeWhenPopupForm popup = null;
            TellMeWhenPopupProvider actions = null;
            // The popup and its action provider are built on the add-in's UI thread and captured
            // into the locals used below.
            ThreadHelper.getInstance().runInUiThread(() =>
            {
                popup = new TellMeWhenPopupForm();
                actions = new TellMeWhenPopupProvider(popup);
                popup.setActionProvider(actions);
                popup.setName("Bob");
                popup.setPhoneNumbers(new List<PhoneNumber> { new PhoneNumber(PhoneNumber.Types.Work, "+49 89 7007 200") });
                popup.Show();
            });
            // Its call button is off while the licence is refused; the action behind it:
            actions.makeCall("+49 89 7007 200");
            // The test expects the call action to close and dispose the popup.
            Host.WaitFor(() => popup.IsDisposed);
        }

        /// <summary>
        /// A form made while the desktop client is available (the licence granted) knows it at once,
        /// before the lifecycle manager's next event.
        /// </summary>
        [Fact]
        public void FormMadeWhileAvailableIsAvailableAtOnce()
        {
            // Sets the manager's private availability flag directly. The finally block puts it
            // back to false, so later tests in the collection start unavailable.
            FieldInfo available = typeof(PridaLorLifecycleManager).GetField("pridaLorAvailable", BindingFlags.NonPublic | BindingFlags.Instance);
            available.SetValue(host.Manager, true);
            try
            {
                using (AvailabilityForm form = new AvailabilityForm())
                {
                    Assert.True(form.AvailableAtStart);
                }
            }
            finally
            {
                available.SetValue(host.Manager, false);
            }
        }

        [Fact]
        public void ActiveRuleSetIsChosen()
        {
            RulesProvider rules = RulesProvider.getInstance();
            rules.onPridaLorAvailable();
            // Keeps polling while the list is null or holds fewer or more than three rule sets.
            Host.WaitFor(() => rules.getAllRuleSets() != null && rules.getAllRuleSets().Count == 3);

            // The set is picked by display name from the loaded sets, and the wait reads the
            // active set back from the provider.
            rules.setActiveRuleSet(rules.getAllRuleSets().Values.First(r => r.getDisplayName() == "Away"));
            Host.WaitFor(() => rules.getActiveRuleSet() != null && rules.getActiveRuleSet().getDisplayName() == "Away");
        }

        [Fact]
        public void VoicemailsAreCountedUntilListenedTo()
        {
            VoicemailProvider voicemail = VoicemailProvider.getInstance();
            // The expected count is read from the call control delegate before the provider loads.
            // It must also be above zero for the wait to end.
            int waiting = CallControlDelegateFactory.getInstance().getNumberOfUnhearedVoiceMails();
            voicemail.onPridaLorAvailable();
            Host.WaitFor(() => voicemail.getNumberOfUnheardVoicemails() == waiting && waiting > 0);

            // Opening the voicemail window is expected to bring the unheard count down to zero.
            voicemail.showVoicemailWindow();
            Host.WaitFor(() => voicemail.getNumberOfUnheardVoicemails() == 0);
        }

        [Fact]
        public void ConfigurationOpensTheAudioSchemeWindow()
        {
            ConfigurationProvider configuration = ConfigurationProvider.getInstance();
            configuration.onPridaLorAvailable();
            // Host.Logged counts matching log lines, so any count above zero shows the
            // configuration answer has arrived.
            Host.WaitFor(() => host.Logged("Configuration information successfully retrieved") > 0);
            Assert.Equal(CallControlDelegateFactory.getInstance().getNumberOfUnhearedVoiceMails(), configuration.getNumberOfUnheardVoicemails());

            // Counting before the action means successes already in the log cannot satisfy the
            // wait.
            int succeeded = host.Logged("The task has succeeded");
            configuration.showAudioSchemeWindow();
            Host.WaitFor(() => host.Logged("The task has succeeded") > succeeded);
        }

        [Fact]
        public void AdHocConferenceStartsWithTheParticipants()
        {
            AdHocConferenceProvider adHoc = AdHocConferenceProvider.getInstance();
            adHoc.showCreateAdHocConferenceWindow(new[] { new AdHocConferenceParticipant("Carol", "+49 89 7007 300") }, true);

            ConferenceDelegate conferences = ConferenceDelegateFactory.getInstance();
            // Waits for an ad hoc conference with the given participant, and a null list from the
            // delegate counts as empty.
            Host.WaitFor(() => (conferences.getConferences() ?? new ConferenceRecord[0])
                .Any(c => c.getAttributes().isAdhoc() && c.getParticipant().Any(p => p.getDisplayName() == "Carol")));
        }

        /// <summary>
        /// A form of the add-in that notes whether it is available once made.
        /// </summary>
        private class AvailabilityForm : AbstractLifecycleDependendForm
        {
            /// <summary>
            /// Read once in the constructor, so it records availability at creation and not later.
            /// </summary>
            public readonly bool AvailableAtStart;

            public AvailabilityForm()
            {
                AvailableAtStart = isPridaLorAvailable();
            }
        }

        /// <summary>
        /// The outcome of a task, as a button wrapper hears it.
        /// </summary>
        private class Outcome : TaskExecutionListener
        {
            /// <summary>
            /// Set only on success, since the other two callbacks do nothing.
            /// </summary>
            public readonly ManualResetEventSlim Succeeded = new ManualResetEventSlim(false);

            public void onExecutionSucceeded(object result) { Succeeded.Set(); }

            public void onExecutionFailed(Exception e) { }

            public void onExecutionStopped(int attempts) { }
        }
    }
}
