namespace Siemens.OptiClient.Common.Indications
{
  using System;

  /// <summary>
  /// Tells when an indication (e.g. a missed call, a new voice mail) is shown or taken away.
  /// </summary>
  public static class IndicationsManager
  {
    public class IndicationEventArgs : EventArgs
    {
      public IndicationEventArgs(string sId)
      {
        Id = sId;
      }

      public string Id { get; private set; }
    }

    public static event EventHandler<IndicationEventArgs> IndicationAdded;
    public static event EventHandler<IndicationEventArgs> IndicationRemoved;

    public static void Add(string sId)
    {
      if (IndicationAdded != null)
        IndicationAdded(null, new IndicationEventArgs(sId));
    }

    public static void Remove(string sId)
    {
      if (IndicationRemoved != null)
        IndicationRemoved(null, new IndicationEventArgs(sId));
    }
  }
}
