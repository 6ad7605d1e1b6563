/*
 * Carries a ResizeType to contact search handlers, whose delegate takes the arguments but no
 * sender.
 */
namespace Siemens.OptiClient.PhoneControls
{
  using System;

  public delegate void ResizeEventHandler(ResizeEventArgs e);

  public class ResizeEventArgs : EventArgs
  {
    public ResizeEventArgs(ResizeType eResize)
    {
      Resize = eResize;
    }

    public ResizeType Resize { get; private set; }
  }
}
