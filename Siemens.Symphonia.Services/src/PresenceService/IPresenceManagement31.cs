using Siemens.Symphonia.Services.PresenceWebService31;

namespace Siemens.Symphonia.Services.PresenceService
{
    /// <summary>
    /// The presence of the own user and of watched users, as the presence services use it.
    /// </summary>
    public interface IPresenceManagement31
    {
        bool Connected { get; set; }

        GetDeploymentModeResultArgs GetDeploymentMode();

        string[] GetAvailablePresenceStates();

        ServiceResultArgs SetUserPresenceStatus(string sPresentity, PresenceManagement31.UserStatus eUserStatus);

        PresenceStatus[] GetPresenceStatus(string[] asPresentities, string sSubscriber);
    }
}
