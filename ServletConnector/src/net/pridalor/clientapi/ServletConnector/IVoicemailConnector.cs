/*
 * Declares the voicemail calls a connector user can make: listing, fetching, playing on the phone,
 * marking read or unread, and deleting one or all.
 */
using System;
using Newtonsoft.Json;
using NLog;
using ServletConnector.Exceptions;
using ServletConnector.net.pridalor.clientapi.ServletConnector.proto;
using static ServletConnector.net.pridalor.clientapi.ServletConnector.proto.UserAction;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
    /// <summary>
    /// What VoicemailConnector offers to the users of IxdefenServletConnector; one method a request.
    /// </summary>
    public interface IVoicemailConnector
    {
        void DeleteAllVoicemails();

        void DeleteVoicemailById(string id);

        /// <summary>
        /// Returns the raw bytes of one voicemail, not a Voicemail record.
        /// </summary>
        byte[] GetVoicemailById(string id);

        /// <summary>
        /// modifiedSince is a long; the signature names no unit.
        /// </summary>
        Voicemail[] GetVoicemails(long modifiedSince);

        void PlayVoicemailOnPhone(string id);

        void UpdateVoicemail(string id, bool read);
    }
}
