/*
 * Converts a voice conference between the remote-control and SDK object models. Each direction
 * copies the bridge number, the must-record-name flag and the PIN unchanged. It translates the
 * conference state and the call-out mode between the two sides' separate enum types. State values
 * are matched by name for Idle, Ready, Active and Locked, and anything else becomes Unknown. For
 * call-out mode, only RecordableCallOut is kept as recordable; every other value falls back to
 * NonRecordableCallOut. Null input gives null, and the shared instance carries no state between
 * calls.
 */
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Conference;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Conference
{
    /// <summary>
    /// VoiceConferenceMapper contains methods required for converting SDK & Server Objects 
    /// </summary>
    sealed class VoiceConferenceMapper
    {
        /// <summary>
        /// The private constructor limits the class to the single INSTANCE.
        /// </summary>
        private VoiceConferenceMapper() { }

        private static readonly VoiceConferenceMapper INSTANCE = new VoiceConferenceMapper();

        /// <summary>
        ///  Return instance to the mapper
        /// </summary>
        /// <returns>mapper instance</returns>
        public static VoiceConferenceMapper getInstance()
        {
            return INSTANCE;
        }

        /// <summary>
        /// Method converts ODCVoiceConference to SDK VoiceConference
        /// </summary>
        /// <param name="odcVoiceConf">odcVoiceConf object</param>
        /// <returns>converted object</returns>
        internal Delegates.Conference.VoiceConference mapToAPIObject(Siemens.OptiClient.RemoteControlObjects.VoiceConference odcVoiceConf)
        {
            // A null voice conference maps to null, which the record mapper passes on as a missing
            // voice part.
            if (odcVoiceConf != null)
            {

                // The two sides declare separate enum types, so the state is translated case by
                // case instead of being cast numerically.
                Delegates.Conference.VoiceConference.ConferenceState state;

                switch (odcVoiceConf.state)
                {
                    case Siemens.OptiClient.RemoteControlObjects.ConferenceState.Idle:
                        state = Delegates.Conference.VoiceConference.ConferenceState.Idle;
                        break;
                    case Siemens.OptiClient.RemoteControlObjects.ConferenceState.Ready:
                        state = Delegates.Conference.VoiceConference.ConferenceState.Ready;
                        break;
                    case Siemens.OptiClient.RemoteControlObjects.ConferenceState.Active:
                        state = Delegates.Conference.VoiceConference.ConferenceState.Active;
                        break;
                    case Siemens.OptiClient.RemoteControlObjects.ConferenceState.Locked:
                        state = Delegates.Conference.VoiceConference.ConferenceState.Locked;
                        break;
                    // Any value other than the four named states, including the remote Unknown
                    // value, becomes the SDK Unknown state. A new state added on the remote side
                    // therefore arrives as Unknown until a case is added here.
                    default:
                        state = Delegates.Conference.VoiceConference.ConferenceState.Unknown;
                        break;
                }


                Delegates.Conference.VoiceConference.CallOutMode mode;

                // Only RecordableCallOut is tested explicitly. Any other value, even one added to
                // the enum later, becomes NonRecordableCallOut, so non-recordable is the default.
                if (odcVoiceConf.callOutMode == Siemens.OptiClient.RemoteControlObjects.CallOutMode.RecordableCallOut)
                {
                    mode = Delegates.Conference.VoiceConference.CallOutMode.RecordableCallOut;
                }
                else
                {
                    mode = Delegates.Conference.VoiceConference.CallOutMode.NonRecordableCallOut;
                }

                // The constructor takes bridge number, state, must-record-name flag, call-out mode
                // and PIN in that order. The three plain values are passed through as they are.
                Delegates.Conference.VoiceConference apiVoiceConf = new Delegates.Conference.VoiceConference(odcVoiceConf.bridgeNumber, 
                                                                    state, 
                                                                    odcVoiceConf.mustRecordName, 
                                                                    mode, 
                                                                    odcVoiceConf.pin);

                return apiVoiceConf;
            }

            return null;
        }

        /// <summary>
        /// Method converts SDK VoiceConference to ODCVoiceConference
        /// </summary>
        /// <param name="apiVoiceConf">apiVoiceConf</param>
        /// <returns>converted object</returns>
        internal Siemens.OptiClient.RemoteControlObjects.VoiceConference mapToODCObject(Delegates.Conference.VoiceConference apiVoiceConf)
        {
            // A null SDK voice conference maps to null, matching the null handling of the other
            // direction.
            if (apiVoiceConf != null)
            {

                Siemens.OptiClient.RemoteControlObjects.ConferenceState state;

                // This switch is the mirror of the one in mapToAPIObject, so the four named states
                // survive a round trip unchanged. An SDK Unknown, or any unlisted value, becomes
                // the remote Unknown.
                switch (apiVoiceConf.getState())
                {
                    case Delegates.Conference.VoiceConference.ConferenceState.Idle:
                        state = Siemens.OptiClient.RemoteControlObjects.ConferenceState.Idle;
                        break;
                    case Delegates.Conference.VoiceConference.ConferenceState.Ready:
                        state = Siemens.OptiClient.RemoteControlObjects.ConferenceState.Ready;
                        break;
                    case Delegates.Conference.VoiceConference.ConferenceState.Active:
                        state = Siemens.OptiClient.RemoteControlObjects.ConferenceState.Active;
                        break;
                    case Delegates.Conference.VoiceConference.ConferenceState.Locked:
                        state = Siemens.OptiClient.RemoteControlObjects.ConferenceState.Locked;
                        break;
                    default:
                        state = Siemens.OptiClient.RemoteControlObjects.ConferenceState.Unknown;
                        break;
                }

                Siemens.OptiClient.RemoteControlObjects.CallOutMode mode;

                // As in the other direction, every mode other than RecordableCallOut becomes
                // NonRecordableCallOut.
                if (apiVoiceConf.getCallOutMode() == Delegates.Conference.VoiceConference.CallOutMode.RecordableCallOut)
                {
                    mode = Siemens.OptiClient.RemoteControlObjects.CallOutMode.RecordableCallOut;
                }
                else
                {
                    mode = Siemens.OptiClient.RemoteControlObjects.CallOutMode.NonRecordableCallOut;
                }

                // The object initializer fills all five fields that mapToAPIObject reads, so a
                // round trip carries every converted value back.
                Siemens.OptiClient.RemoteControlObjects.VoiceConference odcVoiceConf = new Siemens.OptiClient.RemoteControlObjects.VoiceConference()
                {
                    bridgeNumber = apiVoiceConf.getBridgeNumber(),
                    callOutMode = mode,
                    mustRecordName = apiVoiceConf.mustRecordName(),
                    pin = apiVoiceConf.getPIN(),
                    state = state
                };

                return odcVoiceConf;
            }

            return null;
        }
    }
}
