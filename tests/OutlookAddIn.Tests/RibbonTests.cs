/*
 * These tests drive the add-in's ribbon through the "AddIn" collection, so they all share one
 * AddInFixture: a single started host and one recorded log. The ribbon is queried with host.Call,
 * passing a ribbon id, a control id and a callback name. Wrapper objects are clicked directly on
 * the host's UI thread, and the tests then wait for a log line or for state read back from the
 * delegate factories. Selection, the active inspector and the log carry over from one test to the
 * next, so tests that wait on a reused log text clear the log first.
 */
using System;
using System.Linq;
using System.Threading;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Core.StandIn;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Interop.Outlook.StandIn;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Contact;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen;
using Siemens.PridaLor.Fusion.Office2010.Outlook;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Profiles;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Managers;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Forms;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Inspector.Wrapper;
using Siemens.PridaLor.Fusion.Office2010.Outlook.ProviderHelper;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Regions;
using Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper;
using CommunicationAddress = Siemens.NorsaRio.Sdk.Osc.Communication.CommunicationAddress;
using Xunit;

namespace OutlookAddIn.Tests
{
    [Collection("AddIn")]
    public class RibbonTests
    {
        private const string ExplorerRibbon = "Microsoft.Outlook.Explorer";
        private readonly AddInFixture addIn;
        private readonly OutlookHost host;

        /// <summary>
        /// The fixture is injected by xUnit. Its Host field is kept separately only as a shorter
        /// name.
        /// </summary>
        public RibbonTests(AddInFixture addIn)
        {
            this.addIn = addIn;
            host = addIn.Host;
        }

        private void Select(params object[] items)
        {
            // Explorer selection is changed on the host's UI thread. The 0 returned just satisfies
            // OnUiThread's Func signature, and the same pattern is used throughout.
            host.OnUiThread(() => { host.Explorer.Select(items); return 0; });
        }

        private void WaitFor(Func<bool> condition)
        {
            // The condition is polled at most 100 times, 100 ms apart, which is about 10 s. It is
            // then checked once more so that the assertion reports the final state.
            for (int i = 0; i < 100 && !condition(); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(condition(), "timed out");
        }

        [Fact]
        public void EachWindowGetsItsRibbonWithTheWrappedControls()
        {
            // GetCustomUI returns the ribbon XML for a window type. Each check looks for one
            // control id that is known to belong to that window.
            Func<string, string> ui = id => host.OnUiThread(() => host.Ribbon.GetCustomUI(id));
            Assert.Contains("\"ContextMenuContactCallMenu\"", ui(ExplorerRibbon));
            Assert.Contains("\"MailInspectorMenuCall\"", ui("Microsoft.Outlook.Mail.Read"));
            Assert.Contains("\"MeetingInspectorMenuCall\"", ui("Microsoft.Outlook.Response.Read"));
            Assert.Contains("\"ContactInspectorButtonTellMeWhen\"", ui("Microsoft.Outlook.Contact"));
            Assert.Contains("\"AppointmentInspectorButtonConference\"", ui("Microsoft.Outlook.Appointment"));
            Assert.Contains("\"ContactCardCallMenu\"", ui("Microsoft.Mso.IMLayerUI"));
            // A task window gets an empty string, meaning no custom ribbon at all.
            Assert.Equal("", ui("Microsoft.Outlook.Task"));
        }

        [Fact]
        public void CallMenuIsRefusedAndItsNumberButtonCallsTheContact()
        {
            Select(host.Bob);
            // Both generated call menus come back with their entries disabled, so the call is made
            // below through a wrapper instead of the menu.
            Assert.Contains("enabled=\"false\"", (string)host.Call(ExplorerRibbon, "ContextMenuContactCallMenu", "getContent"));
            Assert.Contains("enabled=\"false\"", (string)host.Call("Microsoft.Mso.IMLayerUI", "ContactCardCallMenu", "getContent"));
            // FindMode.All resolves all of Bob's numbers. The first one is expected to be his
            // business number, +49 89 7001.
            ICommunicationAddress bob = host.OnUiThread(() => CommunicationAddressResolverFactory.getCommunicationAddressResolver(host.Bob).resolve(PhoneNumber.FindMode.All, false));
            PhoneNumber business = bob.getPhoneNumbers().First();
            Assert.Equal("+49 89 7001", business.FormattedNumber);
            // The call button wrapper is built and clicked directly on the UI thread, which skips
            // the disabled menu.
            host.OnUiThread(() => { new CallButtonWrapper("Call1", business, null, null).onClick(new RibbonControl("Call1", host.Explorer)); return 0; });
            WaitFor(() => addIn.Logged("The make call has been executed"));
            // This ends the call the click started.
            EndpointDelegateFactory.getInstance().releaseCall();
        }

        private void Click(AbstractCommunicationButtonWrapper wrapper, ICommunicationAddress address)
        {
            host.OnUiThread(() =>
            {
                // The wrapper gets its address and explorer before onClick, all in one UI-thread
                // call.
                wrapper.setCommunicationAddress(address);
                wrapper.set_explorer(host.Explorer);
                wrapper.onClick(new RibbonControl("Click", host.Explorer));
                return 0;
            });
        }

        [Fact]
        public void ChatIsRefusedAndItsButtonOpensTheChatWithTheSender()
        {
            Select(host.Mail);
            // The mail chat button is hidden, so the chat is started by clicking a wrapper
            // directly.
            Assert.False((bool)host.Call(ExplorerRibbon, "ContextMenuMailChatButton", "getVisible"));
            // The address is built from Bob's e-mail address and display name only. The fixture's
            // setting sends the chat through Lync, which uses the e-mail address.
            Click(new ChatButtonWrapper("Chat"), new CommunicationAddress(null, "bob@example.com", "bob@example.com", null, "Bob Berg"));
            WaitFor(() => addIn.Logged("chat request successfully completed"));
        }

        [Fact]
        public void AdHocConferenceTakesNoMoreThanTheConfiguredNumberOfPeople()
        {
            // With two contacts and a mail selected, the ad-hoc conference button is disabled.
            // With just the two contacts it is enabled, which matches the limit of 2 in the
            // fixture's configuration.
            Select(host.Bob, host.Carol, host.Mail);
            Assert.False((bool)host.Call(ExplorerRibbon, "StartAdhocConferenceButton", "getEnabled"));
            Select(host.Bob, host.Carol);
            Assert.True((bool)host.Call(ExplorerRibbon, "StartAdhocConferenceButton", "getEnabled"));
            Assert.False((bool)host.Call(ExplorerRibbon, "StartGroupChatButton", "getVisible"));
            host.OnUiThread(() =>
            {
                // createConference(true) is given a single person, and the test then waits for the
                // log line showing that the window was opened.
                new AdhocConferenceManager(new System.Collections.Generic.List<ICommunicationAddress> { new CommunicationAddress(null, "bob@example.com", null, null, "Bob Berg") }).createConference(true);
                return 0;
            });
            WaitFor(() => addIn.Logged("Show Create Ad Hoc Conference Window"));
        }

        [Fact]
        public void TellMeWhenForTheContactAsksInItsDialogAndTheObservationReachesTheDesktopClient()
        {
            // Bob is added as a system contact before his contact window is opened.
            ContactDelegateFactory.getInstance().addSystemContact("bob");
            // Displaying Bob's contact makes his inspector the host's ActiveInspector, which the
            // lines below rely on.
            host.OnUiThread(() => { host.Bob.Display(); return 0; });
            Func<string, object> button = callback => host.Call("Microsoft.Outlook.Contact", "ContactInspectorButtonTellMeWhen", callback);
            Assert.False((bool)button("getVisible"));
            ((TellMeWhenButtonWrapper)ThisAddIn.getInspectorWrapper(host.Outlook.ActiveInspector()).getRibbonControlWrapper("ContactInspectorButtonTellMeWhen"))
                .setCommunicationAddress(new CommunicationAddress(null, "bob@example.com", null, "bob", "Bob Berg"));
            // onAction runs on a separate task because it does not return until the dialog is
            // closed, and the test has to reach the dialog in the meantime.
            System.Threading.Tasks.Task click = System.Threading.Tasks.Task.Run(() => button("onAction"));
            Form dialog = null;
            // The dialog is found by its type name among the open forms, which are read on the UI
            // thread.
            WaitFor(() => (dialog = host.OnUiThread(() => System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "TMWDialog"))) != null);
            // The only NumericUpDown is set to 30 and OK is pressed. The expiry check below reads
            // that 30 as minutes.
            host.OnUiThread(() => { dialog.Controls.OfType<NumericUpDown>().Single().Value = 30; dialog.Controls.OfType<Button>().First(b => b.Text == "OK").PerformClick(); return 0; });
            // Closing the dialog lets the click task finish, and it must do so within 10 s.
            Assert.True(click.Wait(10000));
            // After a successful observation, the button's label switches to the cancel text.
            WaitFor(() => (string)button("getLabel") == "Cancel Tell Me When");
            Observation bob = TellMeWhenDelegateFactory.getInstance().getObservations().Single(o => o.getObservedUser() == "bob");
            // Expiry is expected 29 to 30 minutes from now. The lower bound of 29 allows for time
            // that passes between the click and this check.
            Assert.InRange(DateTime.Parse(bob.getExpiryTime()).ToUniversalTime(), DateTime.UtcNow.AddMinutes(29), DateTime.UtcNow.AddMinutes(30));
        }

        [Fact]
        public void OwnPresenceMenuIsRefusedAndItsStateButtonSetsThePresence()
        {
            // The own-presence menu's content is an empty menu element.
            Assert.Equal("<menu xmlns=\"http://schemas.microsoft.com/office/2009/07/customui\" ></menu>", host.Call(ExplorerRibbon, "PresenceMenu", "getContent"));
            PridaLorUserPresenceState busy = PridaLorUserPresenceState.USER_STATUS_BUSY;
            // The button wrapper carries the busy state's id and name. onClick is passed null for
            // the control here.
            host.OnUiThread(() => { new PresenceButtonWrapper("Busy", new UserPresenceState(busy.getID(), busy.getName())).onClick(null); return 0; });
            // The wait ends once the desktop client reports the busy state's id.
            WaitFor(() => PresenceDelegateFactory.getInstance().getPresenceInfo().getUserPresenceStatus().getID() == busy.getID());
        }

        [Fact]
        public void TargetConfigurationOpensInTheDesktopClient()
        {
            // The target menu is hidden, but its content still contains the incoming entry.
            Assert.False((bool)host.Call(ExplorerRibbon, "TargetMenu", "getVisible"));
            Assert.Contains("TargetMenu.Incoming", (string)host.Call(ExplorerRibbon, "TargetMenu", "getContent"));
            host.Call(ExplorerRibbon, "TargetConfigButton", "onAction");
            WaitFor(() => addIn.Logged("Target Configuration window has been opened"));
        }

        [Fact]
        public void SpeedDialCallsANameFromOutlooksNicknames()
        {
            // The static names cache is filled before the form is built and its own cache is
            // filled. Everything runs on the UI thread, and the form is returned for the lines
            // that follow.
            SpeedDialForm form = host.OnUiThread(() => { SpeedDialForm.InitNamesCacheStatic(); form = new SpeedDialForm(false); form.InitNamesCache(); return form; });
            ComboBox names = host.OnUiThread(() => form.Controls.OfType<ComboBox>().Single());
            Assert.Contains("Dave Dunn", host.OnUiThread(() => names.Items.Cast<string>().ToList()));
            // The name is typed into the combo box and dialled on the UI thread. The test then
            // waits for the log line confirming that the call started.
            host.OnUiThread(() => { names.Text = "Dave Dunn"; form.Dial(); return 0; });
            WaitFor(() => addIn.Logged("Speed dial call started"));
            // This ends the speed-dial call.
            EndpointDelegateFactory.getInstance().releaseCall();
        }

        [Fact]
        public void PaneIsShownForMailFromOthersAndHiddenForOwnMail()
        {
            // The pane is found among the open forms as the one attached to the host's explorer.
            FusionRegion pane = host.OnUiThread(() => System.Windows.Forms.Application.OpenForms.OfType<FusionRegion>().First(r => r.ExplorerObj == host.Explorer));
            Select(host.Mail);
            Assert.True(host.OnUiThread(() => pane.Visible));
            // A mail newly created by the host counts as the user's own, so selecting it hides the
            // pane.
            OutlookMail own = (OutlookMail)host.Outlook.CreateItem(OlItemType.olMailItem);
            Select(own);
            Assert.False(host.OnUiThread(() => pane.Visible));
        }

        [Fact]
        public void MailInspectorShowsTheWebClientInItsTaskPane()
        {
            host.OnUiThread(() => { host.Mail.Display(); return 0; });
            // Single requires exactly one task pane attached to the active mail inspector.
            Microsoft.Office.Tools.CustomTaskPane pane = host.AddIn.CustomTaskPanes.Single(p => p.Window == host.Outlook.ActiveInspector());
            Assert.True(pane.Visible);
            // The pane shows the web client, which the fixture's DockMode setting enables.
            Assert.IsType<webclient_NavigateControl>(pane.Control);
        }

        [Theory]
        [InlineData("Mail.Read", "MailInspector", "bob@example.com")]
        [InlineData("Response.Read", "MeetingInspector", "carol@example.com")]
        public void InspectorsCallMenuIsRefusedAndItsChatGoesToTheSenderOrOrganizer(string ribbonId, string controlId, string partner)
        {
            // The log is cleared so that a chat logged by an earlier test cannot satisfy the wait
            // below.
            lock (addIn.Log) addIn.Log.Clear();
            // A mail is opened for "Mail.Read" and a meeting for "Response.Read". The expected
            // chat partner is the mail's sender (Bob) or the meeting's organizer (Carol).
            host.OnUiThread(() => { (ribbonId == "Mail.Read" ? (OutlookItem)host.Mail : host.Meeting).Display(); return 0; });
            ribbonId = "Microsoft.Outlook." + ribbonId;
            Assert.Contains("enabled=\"false\"", (string)host.Call(ribbonId, controlId + "MenuCall", "getContent"));
            Assert.False((bool)host.Call(ribbonId, controlId + "ButtonChat", "getVisible"));
            AbstractInspectorWrapper inspector = ThisAddIn.getInspectorWrapper(host.Outlook.ActiveInspector());
            // The inspector's chat wrapper already holds the partner's address before the button
            // is pressed.
            Assert.Equal(partner, ((ChatButtonWrapper)inspector.getRibbonControlWrapper(controlId + "ButtonChat")).getCommunicationAddress().getEmailAddress());
            host.Call(ribbonId, controlId + "ButtonChat", "onAction");
            WaitFor(() => addIn.Logged("chat request successfully completed"));
        }

        [Fact]
        public void ContactCardResolvesItsAddressAndChatsWithIt()
        {
            // Clearing the log here serves the same purpose as in the inspector test above.
            lock (addIn.Log) addIn.Log.Clear();
            Assert.False((bool)host.Call("Microsoft.Mso.IMLayerUI", "ContactCardChatButton", "getVisible"));
            // The contact card wrapper resolves Bob's e-mail address and his single phone number.
            ICommunicationAddress bob = host.OnUiThread(() => ThisAddIn.getContactCardWrapper().resolveCommunicationAddress());
            Assert.Equal("bob@example.com +49 89 7001", bob.getEmailAddress() + " " + bob.getPhoneNumbers().Single().FormattedNumber);
            host.Call("Microsoft.Mso.IMLayerUI", "ContactCardChatButton", "onAction");
            WaitFor(() => addIn.Logged("chat request successfully completed"));
        }

        [Fact]
        public void GroupwareStartProfileSetsThePresenceWhenTheDesktopClientIsAvailable()
        {
            PridaLorUserPresenceState away = PridaLorUserPresenceState.USER_STATUS_BE_RIGHT_BACK;
            // The profile has one enabled after-start trigger that sets the be-right-back state.
            ProfileManager.writeConfiguration(new PresenceAutomation { Profiles = new[] { new Profile { Enabled = true, Name = "Outlook started",
                UserPresenceStateId = away.getID().ToString(), Triggers = new Trigger[] { new GroupwareAfterStartTrigger { Enabled = true } } } } });
            // The desktop client is not yet marked available, so the profile cannot have run
            // before the call below.
            Assert.False(Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle.PridaLorLifecycleManager.getInstance().isPridaLorAvailable());
            // onPridaLorAvailable is called by hand, and the test then waits until the profile's
            // state shows up as the user's presence.
            host.OnUiThread(() => { host.AddIn.onPridaLorAvailable(); return 0; });
            WaitFor(() => PresenceDelegateFactory.getInstance().getPresenceInfo().getUserPresenceStatus().getID() == away.getID());
        }
    }
}
