using System;
using Newtonsoft.Json;
using NLog;
using ServletConnector.Exceptions;
using ServletConnector.net.pridalor.clientapi.ServletConnector.proto;
using static ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserAction;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
    /// <summary>
    /// This class is a specific connector that handles API-specific requests concerning
    /// the voicemail resource.
    /// </summary>
    public class VoicemailConnector : IVoicemailConnector
    {
        private WebRequestHandler _reqHandler;
        private static Logger Logger = LogManager.GetCurrentClassLogger();

        public VoicemailConnector(WebRequestHandler reqHandler)
        {
            _reqHandler = reqHandler;
        }
        /**
         * Delete all voicemails on the server.
         */
        public void DeleteAllVoicemails()
        {
            Logger.Trace(">>> DeleteAllVoicemails");
            try 
	        { 
                // Deleting the voicemail collection with no id removes every voicemail for this
                // user.
                _reqHandler.TriggerDeleteRequestStringResponse("voicemail", null, "application/json");
	        }
            finally
            {
                Logger.Trace("<<< DeleteAllVoicemails");
	        }
        }
        public void DeleteVoicemailById(string id)
        {
            Logger.Trace(">>> DeleteVoicemailById <{0}>", id);
            try
            {
                _reqHandler.TriggerDeleteRequestStringResponse("voicemail/id/" + id, null, "application/json");
            }
            finally
            {
                Logger.Trace("<<< DeleteVoicemailById <{0}>", id);
            }
        }

        /// <summary>
        /// Get the body of a voicemail by id
        /// </summary>
        /// <param name="id">voicemail id</param>
        /// <returns>voicemail file as byte[]</returns>
        public byte[] GetVoicemailById(string id)
        {
            Logger.Trace(">>> GetVoiceMailById <{0}>", id);
            byte[] bytes = null;
            try
            {
                ByteArrayFile voicemail = _reqHandler.TriggerGetRequestByteArrayResponse("voicemail/id/" + id);
                // A null result from the handler is passed on to the caller as null and not turned
                // into an empty array.
                if (voicemail != null)
                {
                    bytes = voicemail.Data;
                }
                return bytes;
            }
            finally
            {
                // -1 in the trace marks a missing body, so it can be told apart from an empty file
                // of length 0.
                Logger.Trace("<<< GetVoiceMailById <{0}> -> <{1}>", id, (bytes == null)?-1:bytes.Length);
            }
        }

        /**
         * Get available Voicemails, or only those modified since the given timestamp.
         *
         * @param modifiedSince 
         * The timestamp from which we are expecting potential modifications.
         * @return
         * All Voicemails if modifiedSince is zero or negative,
         * an empty array if there is no content or nothing has been modified, or
         * an array with the modified entries since the given timestamp
         */
        public Voicemail[] GetVoicemails(long modifiedSince)
        {
            Logger.Trace(">>> GetVoicemails <{0}>", modifiedSince);

            String responseContent = "";
            try
            {
                // A timestamp of zero or below asks for everything, so the modSince filter is only
                // added for positive values.
                if (modifiedSince <= 0)
                {
                    responseContent = _reqHandler.TriggerGetRequestStringResponse("voicemail");
                }
                else
                {
                    responseContent = _reqHandler.TriggerGetRequestStringResponse("voicemail?modSince=" + modifiedSince);
                }

                return JsonConvert.DeserializeObject(responseContent, typeof (Voicemail[])) as Voicemail[];
            }
            catch (JsonException e)
            {
                var msg = String.Format("JsonException occured when trying to deserialize <{0}> to Voicemail[]: <{1}>", responseContent, e.Message);
                Logger.Warn(msg);
                throw new IxdefenServletConnectorException(msg, e);
            }
            catch (NoContentException)
            {
                return new Voicemail[0]; // an empty array
            }
            catch (NotModifiedException)
            {
                return new Voicemail[0]; // an empty array
            }
            finally
            {
                Logger.Trace("<<< GetVoicemails <{0}> -> <{1}>", modifiedSince, responseContent);
            }
        }

        /**
         * Retrieve a voicemail by the given id and play it on the phone
         *
         * @param id the voicemail id
         */
        public void PlayVoicemailOnPhone(string id)
        {
            Logger.Trace(">>> PlayVoicemailOnPhone <{0}>", id);

            try 
	        {
                // Posting to the voicemail id with no body asks the server to play it on the
                // phone; GET on the same path fetches the audio and DELETE removes it.
                _reqHandler.TriggerPostRequestStringResponse("voicemail/id/" + id, 
                    null,
                    "application/json");
            }
            finally
            {
                Logger.Trace("<<< PlayVoicemailOnPhone <{0}>", id);
            }
        }

        /**
         * Update a Voicemail by the given id.
         *
         * @param id the Voicemail id
         * @param read: if true the message is marked as Read otherwise the message is marked as Unread
         */
        public void UpdateVoicemail(string id, bool read)
        {
            Logger.Trace(">>> UpdateVoicemail <{0}> <{1}>", id, read);
            try
            {
                // Only the read flag is sent, wrapped in an update action, so nothing else about
                // the voicemail changes.
                VoicemailAction.Action action = new VoicemailAction.Action
                {
                    Update = new VoicemailAction.Update
                    {
                        Read = read
                    }
                };
                _reqHandler.TriggerPutRequestStringResponse("voicemail/id/" + id, action,
                    "application/json");
            }
            finally
            {
                Logger.Trace("<<< UpdateVoicemail <{0}> <{1}>", id, read);
            }
        }
    }
}
