namespace Siemens.Diagnostics
{
  /// <summary>
  /// The framework's trace. A line goes to the trace listeners of the process under its category;
  /// the host attaches the listener that writes the log at start. Callers check Active first so
  /// that building a message costs nothing while nobody listens.
  /// </summary>
  public static class Trace
  {
    /// <summary>
    /// True while a listener other than the default one is attached, that is while a line
    /// written is kept somewhere.
    /// </summary>
    public static bool Active
    {
      get
      {
        lock (System.Diagnostics.Trace.Listeners)
        {
          foreach (System.Diagnostics.TraceListener listener in System.Diagnostics.Trace.Listeners)
          {
            if (!(listener is System.Diagnostics.DefaultTraceListener))
              return true;
          }
        }
        return false;
      }
    }

    /// <summary>
    /// Writes an object's public properties, one line.
    /// </summary>
    public static void WriteObject(object value, string sCategory)
    {
      if (value == null)
      {
        WriteLine("null", sCategory);
        return;
      }
      System.Text.StringBuilder text = new System.Text.StringBuilder(value.GetType().Name);
      foreach (System.Reflection.PropertyInfo property in value.GetType().GetProperties())
      {
        if (property.GetIndexParameters().Length == 0)
          text.Append(" " + property.Name + "=" + property.GetValue(value, null));
      }
      WriteLine(text.ToString(), sCategory);
    }

    /// <summary>
    /// Writes one line; sCategory is the short name of the component that writes, e.g. "EXE".
    /// </summary>
    public static void WriteLine(string sMessage, string sCategory)
    {
      System.Diagnostics.Trace.WriteLine(sMessage, sCategory);
    }
  }
}
