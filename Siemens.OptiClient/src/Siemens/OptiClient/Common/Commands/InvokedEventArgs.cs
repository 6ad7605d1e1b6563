namespace Siemens.OptiClient.Common.Commands
{
  using System;

  /// <summary>
  /// Tells that a command was given.
  /// </summary>
  public class InvokedEventArgs : EventArgs
  {
    public InvokedEventArgs(Command command)
    {
      Command = command;
    }

    public Command Command { get; private set; }
  }
}
