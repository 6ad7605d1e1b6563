/*
 * Carries the line that a LineManager's LineAdded event reports.
 */
namespace Siemens.Communication
{
  using System;

  public class LineEventArgs : EventArgs
  {
    public LineEventArgs(Line line)
    {
      Line = line;
    }

    public Line Line { get; private set; }
  }
}
