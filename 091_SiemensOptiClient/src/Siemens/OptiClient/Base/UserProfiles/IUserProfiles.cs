namespace Siemens.OptiClient.Base.UserProfiles
{
  /// <summary>
  /// The user's profiles (permissions) on the UC server, served by the provider logged on.
  /// </summary>
  public interface IUserProfiles
  {
    bool EnableWebRTCScreenSharing { get; }

    /// <summary>
    /// True when the user has the profile (e.g. "PERM-SCREENSHARE").
    /// </summary>
    bool FindUserProfile(string sProfile);
  }
}
