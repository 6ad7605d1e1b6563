/*
 * Holds the result of PresenceInformationTask: the user's presence info and the supported presence
 * states with their deployment mode. The task's callbacks fill them in that order and then pass
 * this object to onExecutionSucceeded. execute clears both to null and 0 before each run.
 */
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
    public class PresenceInformationTaskData 
    {
        private UserPresenceInfo userPresenceInfo;
        public UserPresenceInfo getUserPresenceInfo() { return userPresenceInfo; }
        public void setUserPresenceInfo(UserPresenceInfo userPresenceInfo) { this.userPresenceInfo = userPresenceInfo; }

        private SupportedUserPresenceStates supportedUserPresenceStates;
        private DeploymentMode mode;
        public SupportedUserPresenceStates getSupportedUserPresenceStates() { return supportedUserPresenceStates; }
        public void setSupportedUserPresenceStates(SupportedUserPresenceStates supportedUserPresenceStates, DeploymentMode mode) 
        { 
            this.supportedUserPresenceStates = supportedUserPresenceStates;
            this.mode = mode;
        }
        public DeploymentMode getSupportedMode() { return mode; }

    }
}
