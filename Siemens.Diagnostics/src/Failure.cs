namespace Siemens.Diagnostics
{
  using System;

  /// <summary>
  /// Reports failures to the trace: exceptions caught and handled, unexpected ones, and
  /// conditions a developer should look at.
  /// </summary>
  public static class Failure
  {
    /// <summary>
    /// An exception that was caught and handled: its message and stack.
    /// </summary>
    public static void DoStackTrace(Exception exception)
    {
      DoStackTrace(exception, null);
    }

    public static void DoStackTrace(Exception exception, string sText)
    {
      Write("STACK", exception, sText);
    }

    /// <summary>
    /// An exception nobody expected.
    /// </summary>
    public static void DoException(Exception exception)
    {
      DoException(exception, null);
    }

    public static void DoException(Exception exception, string sText)
    {
      Write("EXCEPTION", exception, sText);
    }

    /// <summary>
    /// A condition the code should never meet.
    /// </summary>
    public static void DoDevelopmentRequest(string sText)
    {
      Write("DEVELOPMENT", null, sText);
    }

    public static void DoDevelopmentRequest(string sText, string sDetail)
    {
      Write("DEVELOPMENT", null, sText + ": " + sDetail);
    }

    public static void DoStackTrace(string sText)
    {
      Write("STACKTRACE", null, sText + Environment.NewLine + Environment.StackTrace);
    }

    /// <summary>
    /// A failure the code meets and lives with (e.g. a record it cannot read).
    /// </summary>
    public static void DoFailure(string sText)
    {
      Write("FAILURE", null, sText);
    }

    public static void DoFailure(string sText, string sDetail)
    {
      Write("FAILURE", null, sText + ": " + sDetail);
    }

    public static void DoDevelopmentRequest(Exception exception)
    {
      DoDevelopmentRequest(exception, null);
    }

    public static void DoDevelopmentRequest(Exception exception, string sText)
    {
      Write("DEVELOPMENT", exception, sText);
    }

    private static void Write(string sCategory, Exception exception, string sText)
    {
      System.Diagnostics.Trace.WriteLine((sText != null ? sText + " " : "") + (exception != null ? exception.ToString() : ""), sCategory);
    }
  }
}
