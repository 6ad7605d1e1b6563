using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;


namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint
{
    /// <summary>
    /// Describes a call as pushed to EndpointEventListener.onCallInformation. The constructor does
    /// not check its parties, so either party may be null.
    /// </summary>
    public class CallInformation
    {
        public enum Reason
        {
            NONE,
            GROUP_PICKUP
        }

        private Reason reason;
        private CallParty callingParty;
        private CallParty calledParty;

        public CallInformation(Reason reason, CallParty callingParty, CallParty calledParty)
        {
            this.calledParty = calledParty;
            this.callingParty = callingParty;
            this.reason = reason;
        }

        /// <summary>
        /// Returns the calling party (if available)
        /// </summary>
        /// <returns>the calling party</returns>
        public CallParty getCallingParty()
        {
            return callingParty;
        }

        /// <summary>
        /// Returns the called party
        /// </summary>
        /// <returns>the called party</returns>
        public CallParty getCalledParty()
        {
            return calledParty;
        }

        /// <summary>
        /// Returns the reason indicated for the call information
        /// </summary>
        /// <returns>the reason</returns>
        public Reason getReason()
        {
            return reason;
        }

        /// <summary>
        /// produces an XML document of this calls's call information
        /// </summary>
        override public System.String ToString()
        {
            // A null party renders as an empty element, such as <CalledParty></CalledParty>, so
            // the snippet always has all three child elements.
            string calledParty="";
            string callingParty="";
            if(this.callingParty != null) { 
                callingParty = this.callingParty.ToString();
            }
            if(this.calledParty != null) {
                calledParty = this.calledParty.ToString();
            }
            
            // Party text is inserted exactly as CallParty.ToString returns it, with no escaping.
            return "<CallInformation>\n" +
            "<Reason>" + this.reason.ToString() + "</Reason>\n" +
            "<CalledParty>" + calledParty + "</CalledParty>\n" +
            "<CallingParty>" + callingParty + "</CallingParty>\n" +
            "</CallInformation>\n";
        }
    }
}
