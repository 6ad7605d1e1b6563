/*
 * Writes a profiles file with two enabled profiles and sets a known presence on the desktop client
 * through the SDK. It then feeds calendar and screen saver events to PresenceAutomationManager to
 * see which profile it picks and what presence results. The manager returns the activated profile,
 * or null when none applies.
 */
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Profiles;
using Xunit;

namespace OutlookConfiguration.Tests
{
    [Collection("Outlook")]
    public class PresenceAutomationTests
    {
        public PresenceAutomationTests(OutlookEnvironment environment)
        {
        }

        /// <summary>
        /// A busy calendar entry activates the "Meeting" profile of the user's profiles file: the
        /// desktop client gets its state, text and location; when the entry ends the state before
        /// comes back. A screen saver profile waits for its delay.
        /// </summary>
        [Fact]
        public void ProfilesSetThePresenceOnTheirTriggersAndRestoreIt()
        {
            // Meeting fires on a busy calendar entry and restores the earlier state when the entry
            // ends. Away fires on the screen saver after a DelayTime of 10.
            Profile meeting = new Profile { Enabled = true, Name = "Meeting", UserPresenceStateId = PridaLorUserPresenceState.USER_STATUS_BUSY_ID.ToString(),
                StatusText = "In a meeting", Location = "Room 4", Triggers = new Trigger[] { new CalendarEventTrigger { Enabled = true, StateBusy = true, RestoreState = true } } };
            Profile away = new Profile { Enabled = true, Name = "Away", UserPresenceStateId = PridaLorUserPresenceState.USER_STATUS_BE_RIGHT_BACK_ID.ToString(),
                Triggers = new Trigger[] { new ScreenSaverActiveTrigger { Enabled = true, DelayTime = "10" } } };
            Assert.True(ProfileManager.writeConfiguration(new PresenceAutomation { Profiles = new[] { meeting, away } }));
            PresenceDelegate presence = PresenceDelegateFactory.getInstance();
            // This available state and note are what ending the meeting must bring back.
            presence.setPresenceState(PridaLorUserPresenceState.USER_STATUS_AVAILABLE);
            presence.setNote("At my desk");

            // With argument 1 no profile applies. With 2 Meeting is chosen, and its state, text
            // and location are sent to the desktop client.
            Assert.Null(PresenceAutomationManager.calendarEventStarted(1));
            Assert.Equal("Meeting", PresenceAutomationManager.calendarEventStarted(2).Name);
            UserPresenceInfo info = presence.getPresenceInfo();
            Assert.Equal(PridaLorUserPresenceState.USER_STATUS_BUSY_ID, info.getUserPresenceStatus().getID());
            Assert.Equal("In a meeting", info.getNote());
            Assert.Equal("Room 4", info.getLocation());

            // Because RestoreState is set, ending the event puts back the available state and the
            // note set above.
            PresenceAutomationManager.eventEnded();
            Assert.Equal(PridaLorUserPresenceState.USER_STATUS_AVAILABLE_ID, presence.getPresenceInfo().getUserPresenceStatus().getID());
            Assert.Equal("At my desk", presence.getPresenceInfo().getNote());

            // 5 is below Away's DelayTime of 10, so nothing applies yet; at 10 Away is chosen.
            Assert.Null(PresenceAutomationManager.screenSaverActive(5));
            Assert.Equal("Away", PresenceAutomationManager.screenSaverActive(10).Name);
        }
    }
}
