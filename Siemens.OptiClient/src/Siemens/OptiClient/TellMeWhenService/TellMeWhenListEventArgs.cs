/*
 * Event data for the four TellMeWhenService events: the one tell-me-when they concern.
 */
namespace Siemens.OptiClient.TellMeWhenService
{
  using System;

  public class TellMeWhenListEventArgs : EventArgs
  {
    public TellMeWhenListEventArgs(TellMeWhenInfo tellMeWhen)
    {
      TellMeWhen = tellMeWhen;
    }

    public TellMeWhenInfo TellMeWhen { get; private set; }
  }
}
