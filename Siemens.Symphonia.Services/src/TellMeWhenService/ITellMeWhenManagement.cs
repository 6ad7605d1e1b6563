using Siemens.Symphonia.Services.TellMeWhenWebService;

namespace Siemens.Symphonia.Services.TellMeWhenService
{
    /// <summary>
    /// The observations (tell-me-when) a user has set on other users' presence.
    /// </summary>
    public interface ITellMeWhenManagement
    {
        string DeleteObservation(ObservationId observationId);

        ObservationData[] GetObservations(ObservingUser observingUser);

        ObservationId SetObservation(ObservationData observationData);

        ObservationId ModifyObservation(ObservationData observationData);
    }
}
