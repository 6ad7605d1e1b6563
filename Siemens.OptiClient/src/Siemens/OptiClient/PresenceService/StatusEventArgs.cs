/*
 * Carries one status change to StatusChanged handlers: whose status changed, the new Status and an
 * optional added text, all fixed at construction.
 */
namespace Siemens.OptiClient.PresenceService
{
  using System;

  public class StatusEventArgs : EventArgs
  {
    /// <summary>
    /// Leaves AdditionalText null; StatusService.SetStatus raises its events this way.
    /// </summary>
    public StatusEventArgs(string sId, Status status)
      : this(sId, status, null)
    {
    }

    public StatusEventArgs(string sId, Status status, string sAdditionalText)
    {
      Id = sId;
      Status = status;
      AdditionalText = sAdditionalText;
    }

    public string AdditionalText { get; private set; }

    /// <summary>
    /// Whose status changed (a presentity's id or address).
    /// </summary>
    public string Id { get; private set; }

    public Status Status { get; private set; }
  }
}
