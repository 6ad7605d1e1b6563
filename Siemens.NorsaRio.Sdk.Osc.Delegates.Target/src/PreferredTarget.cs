/*
 * Records the preferred target for the incoming and the outgoing direction, each as an ID plus an
 * isDevice flag, with all four values fixed by the constructor. The same type is passed to
 * setPreferredTarget, returned by getPreferredTarget, carried inside Targets and delivered by
 * onPreferredTargetChanged. ToString prints the two directions as two tag-like lines, incoming
 * first.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Target
{
    public class PreferredTarget
    {
        private string incomingTargetIdField;
        private bool isIncomingDeviceField;
        private string outgoingTargetIdField;
        private bool isOutgoingDeviceField;

        public PreferredTarget(string incomingTargetId, bool isIncomingDevice,
            string outgoingTargetId, bool isOutgoingDevice)
        {
            incomingTargetIdField = incomingTargetId;
            isIncomingDeviceField = isIncomingDevice;
            outgoingTargetIdField = outgoingTargetId;
            isOutgoingDeviceField = isOutgoingDevice;
        }
        public string getIncomingTargetID()
        {
            return incomingTargetIdField;
        }
        public bool isIncomingDevice()
        {
            return isIncomingDeviceField;
        }
        public string getOutgoingTargetID()
        {
            return outgoingTargetIdField;
        }
        public bool isOutgoingDevice()
        {
            return isOutgoingDeviceField;
        }

        public override string ToString()
        {
            return "\n<IncomingTarget ID=\"" + incomingTargetIdField + "\" isDevice=\"" + isIncomingDeviceField +
               "\" /IncomingTarget>\n<OutgoingTarget ID=\"" + outgoingTargetIdField + "\" isDevice=\"" +
               isOutgoingDeviceField + "\" /OutgoingTarget>\n";
        }
    }
}
