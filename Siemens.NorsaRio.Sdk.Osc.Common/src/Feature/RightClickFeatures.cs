namespace Siemens.NorsaRio.Sdk.Osc.Common.Feature
{
    public partial class InstantMessagingFeatureGroup
    {
        private bool noChatInRightClickField;

        /// <summary>Set: the Outlook add-in offers no chat in its right-click menus.</summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool noChatInRightClick
        {
            get { return this.noChatInRightClickField; }
            set { this.noChatInRightClickField = value; }
        }

        public bool isNoChatInRightClickEnabled()
        {
            return this.noChatInRightClickField;
        }
    }

    public partial class ConferenceFeatureGroup
    {
        private bool noConferenceInRightClickField;

        /// <summary>Set: the Outlook add-in offers no conference in its right-click menus.</summary>
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public bool noConferenceInRightClick
        {
            get { return this.noConferenceInRightClickField; }
            set { this.noConferenceInRightClickField = value; }
        }

        public bool isNoConferenceInRightClickEnabled()
        {
            return this.noConferenceInRightClickField;
        }
    }
}
