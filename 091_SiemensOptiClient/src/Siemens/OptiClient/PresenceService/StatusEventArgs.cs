namespace Siemens.OptiClient.PresenceService
{
  using System;

  public class StatusEventArgs : EventArgs
  {
    public StatusEventArgs(string sId, Status status)
    {
      Id = sId;
      Status = status;
    }

    /// <summary>
    /// Whose status changed (a presentity's id or address).
    /// </summary>
    public string Id { get; private set; }

    public Status Status { get; private set; }
  }
}
