namespace Siemens.Runtime
{
  using System;

  /// <summary>
  /// The outcome of an operation: successful, or failed with an exception and/or a problem text and
  /// the solution the user may try.
  /// </summary>
  public partial class ResultArgs : EventArgs
  {
    private bool m_bSuccessful;
    private Exception m_exception;
    private string m_sProblemText;
    private string m_sSolutionText;

    public ResultArgs(bool bSuccessful)
    {
      m_bSuccessful = bSuccessful;
    }

    public ResultArgs(Exception exception) : this(exception, null, null)
    {
    }

    public ResultArgs(Exception exception, string sProblemText) : this(exception, sProblemText, null)
    {
    }

    public ResultArgs(string sProblemText) : this(null, sProblemText, null)
    {
    }

    public ResultArgs(string sProblemText, string sSolutionText) : this(null, sProblemText, sSolutionText)
    {
    }

    public ResultArgs(Exception exception, string sProblemText, string sSolutionText)
    {
      ChangeTo(exception, sProblemText, sSolutionText);
    }

    public bool Successful
    {
      get { return m_bSuccessful; }
    }

    public Exception Exception
    {
      get { return m_exception; }
    }

    /// <summary>
    /// The problem text; without one, the message of the exception.
    /// </summary>
    public string ProblemText
    {
      get { return m_sProblemText ?? (m_exception != null ? m_exception.Message : null); }
    }

    public string SolutionText
    {
      get { return m_sSolutionText; }
    }

    /// <summary>
    /// Replaces the state: successful exactly when neither an exception nor a problem is given.
    /// </summary>
    protected void ChangeTo(Exception exception, string sProblemText, string sSolutionText)
    {
      m_exception = exception;
      m_sProblemText = sProblemText;
      m_sSolutionText = sSolutionText;
      m_bSuccessful = exception == null && sProblemText == null;
    }

    public override string ToString()
    {
      if (m_bSuccessful)
        return "Successful";
      return "Failed: " + ProblemText + (m_sSolutionText != null ? " (" + m_sSolutionText + ")" : "");
    }
  }
}
