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

    /// <summary>
    /// How the user places an outgoing call: 2 = through the outgoing call dialog.
    /// </summary>
    int PreferredWayOutgoingCall { get; }

    /// <summary>
    /// Told when the profiles have been read from the server.
    /// </summary>
    event System.EventHandler ProfilesLoadedEvent;

    bool UsePresenceUnknown { get; }

    string ForwardOnBusy { get; }

    string ForwardAfterTime { get; }

    string ForwardUnconditionally { get; }

    bool IsSimultaneousRingEnabled { get; }

    bool IsAutoAnswerConferenceCallEnabled { get; }

    string GetWebClientVersion();

    bool UserHasVoicemail();
  }
}
