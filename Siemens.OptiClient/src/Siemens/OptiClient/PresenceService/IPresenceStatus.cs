namespace Siemens.OptiClient.PresenceService
{
  /// <summary>
  /// A status that follows the user's presence at the machine (screen saver, session lock).
  /// </summary>
  public interface IPresenceStatus
  {
    void ScreenSaverSwitchedOn();

    void ScreenSaverSwitchedOff();

    void WindowsSessionLocked();

    void WindowsSessionUnlocked();
  }
}
