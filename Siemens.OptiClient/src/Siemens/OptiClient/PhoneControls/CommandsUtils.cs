namespace Siemens.OptiClient.PhoneControls
{
  /// <summary>
  /// What the call controls do with the next call of the own device: answer it at once, start it
  /// without video, offer video at all.
  /// </summary>
  public sealed class CommandsUtils
  {
    public static CommandsUtils getInstance()
    {
      return s_instance;
    }

    public bool AcceptNextCall { get; private set; }

    public bool InactiveVideoForTheNextCall { get; private set; }

    public bool VideoActivationSupported { get; private set; }

    public void AutoAcceptNextCall()
    {
      AcceptNextCall = true;
    }

    public void SetInactiveVideoForTheNextCall(bool bInactive)
    {
      InactiveVideoForTheNextCall = bInactive;
    }

    public void EnableVideoActivationSupport(bool bEnable)
    {
      VideoActivationSupported = bEnable;
    }

    private static readonly CommandsUtils s_instance = new CommandsUtils();
  }
}
