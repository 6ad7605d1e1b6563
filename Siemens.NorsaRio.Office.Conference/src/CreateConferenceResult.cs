/*
 * Carries the values produced when a conference is created: its identifier, web, voice and
 * floor-control URLs, bridge numbers, PIN, a video flag and an owner user-id option. Each value
 * has a set/get pair that stores and returns exactly what it was given, with no checks. Every
 * field starts null, or false for the video flag, until its setter runs, so readers must expect
 * null for any value the creating code did not fill in.
 */
namespace Siemens.NorsaRio.Office.Conference
{
    public class CreateConferenceResult
    {
        private string conferenceID = null;
        /// <summary>
        /// Separate from webConferenceWebURL; setting one leaves the other unchanged.
        /// </summary>
        private string webConferenceURL = null;
        private string voiceConferenceURL = null;
        /// <summary>
        /// An unset flag reads the same as an explicit non-video conference.
        /// </summary>
        private bool videoConference = false;
        /// <summary>
        /// The array reference is stored as given, so later changes to the caller's array show
        /// through getConferenceBridge.
        /// </summary>
        private string[] conferenceBridge = null;
        private string conferencePin = null;
        private string floorControlURL = null;
        private string webConferenceWebURL = null;

        public void setConferenceID(string confID)
        { conferenceID = confID; }

        public void setWebConferenceURL(string fastClientURL)
        { webConferenceURL = fastClientURL; }

        public void setVoiceConferenceURL(string voiceClientURL)
        { voiceConferenceURL = voiceClientURL; }

        public string getConferenceID()
        { return conferenceID; }

        public string getWebConferenceURL()
        { return webConferenceURL; }

        public string getVoiceConferenceURL()
        { return voiceConferenceURL; }

        public void setConferenceBridge(string[] conferenceBridgeNumbers)
        { conferenceBridge = conferenceBridgeNumbers; }

        public string[] getConferenceBridge()
        { return conferenceBridge; }

        public void setConferencePin(string pin)
        { conferencePin = pin; }

        public string getConferencePin()
        { return conferencePin; }

        public void setFloorControlURL(string floorControlUrl)
        { floorControlURL = floorControlUrl; }

        public string getFloorControlURL()
        { return floorControlURL; }

        public void setVideoConference(bool isVideoConference)
        { videoConference = isVideoConference; }

        public bool getVideoConference()
        { return videoConference; }
        public void setWebConferenceWebURL(string link)
        {
            webConferenceWebURL = link;
        }
        public string getWebConferenceWebURL()
        {
            return webConferenceWebURL;
        }
        public void setUserIdFromConfOwner(string option)
        {
            useridFromConfOwner = option;
        }

        public string getUserIdFromConfOwner()
        {
            return useridFromConfOwner;
        }

        /// <summary>
        /// Declared after its accessors but behaves like the other fields: null until
        /// setUserIdFromConfOwner is called.
        /// </summary>
        private string useridFromConfOwner = null;

    }
}
