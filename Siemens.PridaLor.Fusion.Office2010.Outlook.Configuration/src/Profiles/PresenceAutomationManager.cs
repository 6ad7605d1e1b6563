using System;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Profiles
{
    /*-----------------------------------------------------------------------
     * Type: PresenceAutomationManager
     *
     * Description: runs the presence automation. An event (screen saver, out of office, calendar, IP
     *              address change, groupware start or stop) activates the first enabled profile of the
     *              profiles file with an enabled trigger for it: its presence state, status text and
     *              location are set through the SDK. Where the trigger asks for it, the state before is
     *              kept in the profiles file (RestoreState) and set back by eventEnded.
     -----------------------------------------------------------------------*/
    public static class PresenceAutomationManager
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;

        // the screen saver has been active for the given minutes (trigger: DelayTime in minutes)
        public static Profile screenSaverActive(int minutesActive)
        {
            return activate(t => t is ScreenSaverActiveTrigger && minutes(((ScreenSaverActiveTrigger)t).DelayTime) <= minutesActive);
        }

        public static Profile outOfOfficeSet()
        {
            return activate(t => t is OutOfOfficeTrigger);
        }

        // a calendar entry starts; busyStatus is Outlook's OlBusyStatus (0 free, 1 tentative, 2 busy, 3 out of office)
        public static Profile calendarEventStarted(int busyStatus)
        {
            return activate(t => t is CalendarEventTrigger && (uint)busyStatus < 4 && new[] { ((CalendarEventTrigger)t).StateFree, ((CalendarEventTrigger)t).StateTentative,
                ((CalendarEventTrigger)t).StateBusy, ((CalendarEventTrigger)t).StateOutOfOffice }[busyStatus]);
        }

        public static Profile ipAddressChanged(string ipAddress)
        {
            return activate(t => t is IpAddressChangeTrigger && ((IpAddressChangeTrigger)t).IpAddress == ipAddress);
        }

        public static Profile groupwareStarted()
        {
            return activate(t => t is GroupwareAfterStartTrigger);
        }

        public static Profile groupwareStopping()
        {
            return activate(t => t is GroupwareBeforeStopTrigger);
        }

        /*-----------------------------------------------------------------------
         * Method: eventEnded
         *
         * Description: sets back the presence kept when a profile was activated, and forgets it
         -----------------------------------------------------------------------*/
        public static void eventEnded()
        {
            PresenceAutomation automation = ProfileManager.readConfiguration();
            if (automation == null || automation.RestoreState == null)
            {
                return;
            }
            RestoreState kept = automation.RestoreState;
            log.info("Restoring the presence kept before profile " + kept.ProfileName);
            setPresence(kept.UserPresenceStateId, kept.StatusText, kept.Location);
            automation.RestoreState = null;
            ProfileManager.writeConfiguration(automation);
        }

        private static Profile activate(Func<Trigger, bool> matches)
        {
            PresenceAutomation automation = ProfileManager.readConfiguration();
            if (automation == null || automation.Profiles == null)
            {
                return null;
            }
            foreach (Profile profile in automation.Profiles)
            {
                if (!profile.Enabled || profile.Triggers == null)
                {
                    continue;
                }
                foreach (Trigger trigger in profile.Triggers)
                {
                    if (trigger.Enabled && matches(trigger))
                    {
                        log.info("Presence automation activates profile " + profile.Name);
                        if ((trigger as ScreenSaverActiveTrigger)?.RestoreState == true || (trigger as OutOfOfficeTrigger)?.RestoreState == true
                            || (trigger as CalendarEventTrigger)?.RestoreState == true)
                        {
                            UserPresenceInfo now = PresenceDelegateFactory.getInstance().getPresenceInfo();
                            automation.RestoreState = new RestoreState { ProfileName = profile.Name, UserPresenceStateId = now.getUserPresenceStatus().getID().ToString(),
                                StatusText = now.getNote(), Location = now.getLocation() };
                            ProfileManager.writeConfiguration(automation);
                        }
                        setPresence(profile.UserPresenceStateId, profile.StatusText, profile.Location);
                        return profile;
                    }
                }
            }
            return null;
        }

        private static void setPresence(string stateId, string statusText, string location)
        {
            PresenceDelegate presence = PresenceDelegateFactory.getInstance();
            int id;
            if (int.TryParse(stateId, out id))
            {
                presence.setPresenceState(UserPresenceState.getUserPresenceState(id));
            }
            if (statusText != null)
            {
                presence.setNote(statusText);
            }
            if (location != null)
            {
                presence.setLocation(location);
            }
        }

        private static int minutes(string delayTime)
        {
            int result;
            return int.TryParse(delayTime, out result) ? result : 0;
        }
    }
}
