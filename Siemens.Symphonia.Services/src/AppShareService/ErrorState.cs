namespace Siemens.Symphonia.Services.AppShareService
{
    /// <summary>
    /// Why an application sharing session could not be set up, or that it was.
    /// </summary>
    public enum ErrorState
    {
        NotSet,
        Clean,
        NO_ERROR,
        ConferenceCreationFailed,
        ConferenceStartFailed,
        WebCollaborationNotAddedToConference,
        NoMaster,
        NoParticipant,
        NoWeb,
        SymphoniaException,
        NoWebConnector,
        ConnectionError,
        USER_DID_NOT_ATTEMPT_TO_GET_MASTER_LINK,
        CANT_CREATE_CONFERENCE,
        CANT_START_CONFERENCE,
        CANT_ADD_WEB_CONFERENCE,
        CANT_GET_MASTER_LINK,
        CANT_GET_PARTICIPANT_LINK,
        CANT_GET_WEB_LINK,
        EXCEPTION,
        NO_WEB_CONNECTOR,
        CONNECTION_OR_AUTENTICATION_ERROR,
    }
}
