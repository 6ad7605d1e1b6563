namespace Siemens.Communication
{
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// The lines of a provider; it tells when one is added.
  /// </summary>
  public class LineManager
  {
    public event EventHandler<LineEventArgs> LineAdded;

    public Line[] Lines
    {
      get
      {
        lock (m_lines)
          return m_lines.ToArray();
      }
    }

    public void Add(Line line)
    {
      lock (m_lines)
        m_lines.Add(line);
      if (LineAdded != null)
        LineAdded(this, new LineEventArgs(line));
    }

    private readonly List<Line> m_lines = new List<Line>();
  }
}
