// Common types used by several services

namespace Siemens.OptiClient.SharedServices
{
    /// <summary>
    /// Menu command that starts out available and enabled, and keeps its own checked state so each
    /// copy sharing an ID can be toggled on its own.
    /// </summary>
    public class UserDataCommand : Siemens.OptiClient.Presence.UserDataCommand
    {
        public UserDataCommand(string sId, int iPriority, string sText, string sTooltipText)
            : base(sId, iPriority, sText, sTooltipText)
        {
            this.Available  = true;
            this.Enabled    = true;
        }

        //
        // Must store checked state since there will be more than one object with same ID (but different owners)
        // When clicking the object, all objects with matching ID will have ChangeChecked() called
        //
        public override bool    ChangeChecked(bool bChecked)
        {
            // Returning true reports the change as accepted; the state is stored, not toggled, so
            // repeated calls with the same value leave it unchanged.
            Checked = bChecked;
            return true;
        }
    }
}
