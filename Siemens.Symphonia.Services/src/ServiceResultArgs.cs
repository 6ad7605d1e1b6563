using System;
using System.Net.Sockets;
using System.Web.Services.Protocols;

using Siemens.Runtime;
using Siemens.Symphonia.Services.Exceptions;

namespace Siemens.Symphonia.Services
  {

  /// <summary>
  /// The result of the invocation of a service.
  /// </summary>
  /// <remarks>
  /// An execution that was not aborted by an exception may also not be succesful.
  /// </remarks>
  public class ServiceResultArgs : ResultArgs
  {
    #region Construction
    /// <summary>
    /// Creates the object as exceptionfree, unsuccessful and not done
    /// </summary>
    /// <remarks>
    /// <para>
    /// Created objects denote the status before the execution of an operation 
    /// has been completed.
    /// </para>
    /// </remarks>
    public ServiceResultArgs() : base (false)
    {
      // A fresh default result is neither successful nor done; it stands for an operation that has
      // not completed.
      m_bDone = false;
    }

    /// <summary>
    /// Creates the object as exceptionfree; success and done status follow the given value
    /// </summary>
    public ServiceResultArgs(bool bSuccessful) : base(bSuccessful)
    {
      // Success and done are tied here, so a result created as unsuccessful is also not done until
      // a later ChangeTo call marks it.
      m_bDone = bSuccessful;
    }

    /// <summary>
    /// Creates the object for a given exception, with an exception as text and a private status.
    /// </summary>
    /// <param name="exception">any exception</param>
    public ServiceResultArgs(Exception exception) : base(exception)
    {
      // The base constructor stores the exception; ChangeTo then clears the base texts again and
      // sets done from the exception type.
      ChangeTo(exception);
    }

    /// <summary>
    /// Creates the object for a given exception and an additional text on the problem of failure.
    /// </summary>
    /// <param name="exception">any exception</param>
    /// <param name="sProblemText">additional text on the problem</param>
    public ServiceResultArgs(Exception exception, string sProblemText) : base(exception, sProblemText)
    {
      // ChangeTo resets the base with null texts, so the problem text passed here is stored again
      // afterwards.
      ChangeTo(exception);
      base.ChangeTo(exception, sProblemText, null);
    }

    /// <summary>
    /// Creates the object for a given text on a problem, where no exception aborted execution.
    /// </summary>
    /// <param name="sProblemText"></param>
    /// <remarks>
    /// <para>
    /// Created objects denote the status after an complete but unsuccessful 
    /// execution of an operation.
    /// </para>
    /// </remarks>
    public ServiceResultArgs(string sProblemText) : base(sProblemText)
    {
      m_bDone = true;
    }

    /// <summary>
    /// Creates the object for a given text on a problem and a possible solution, 
    /// where no exception aborted execution.
    /// </summary>
    /// <param name="sProblemText"></param>
    /// <param name="sSolutionText"></param>
    /// <remarks>
    /// <para>
    /// Created objects denote the status after an complete but unsuccessful 
    /// execution of an operation.
    /// </para>
    /// </remarks>
    public ServiceResultArgs(string sProblemText, string sSolutionText) : base(sProblemText, sSolutionText)
    {
      m_bDone = true;
    }

    /// <summary>
    /// Creates the object for a given text on a problem and a possible solution.
    /// </summary>
    /// <param name="exception">any exception</param>
    /// <param name="sProblemText">additional text on the problem</param>
    /// <param name="sSolutionText">possible solution for the problem</param>
    public ServiceResultArgs
      (
      Exception exception, 
      string sProblemText, 
      string sSolutionText
      ) : 
      base(exception, sProblemText, sSolutionText)
    {
      // As above, the problem and solution texts given here are cleared by ChangeTo, so they are
      // stored again afterwards together with the exception; the done flag stays as ChangeTo set it.
      ChangeTo(exception);
      base.ChangeTo(exception, sProblemText, sSolutionText);
    }
    #endregion

    #region Properties
    /// <summary>
    /// Any exceptions, that aborted the execution of an operation, determine the output to be incomplete.
    /// </summary>
    bool m_bDone;
    public bool Done
      {
      get 
      { 
        return m_bDone; 
      }
      // Only code in this assembly may override the done flag set by the constructors and
      // ChangeTo.
      internal set
      {
        m_bDone = value;
      }
    }
    #endregion

    #region Methods
    /// <summary>
    /// A service result carries more detailed information on the application (done for application) execution.
    /// </summary>
    /// <param name="exception">any exception</param>
    public void ChangeTo(Exception exception)
    {
      // The base state is replaced first, so any earlier problem and solution texts are cleared
      // and only the exception remains; the checks below then decide only the done flag.
      base.ChangeTo(exception, null, null);

      // special treatment of SymphoniaExceptions that report application problems,
      // empty imports into the workarea or other non-serious failures.
      if (exception is SymphoniaException)  // currently no subscription or no matching translation files
        {
        // Each known failure type counts as done: the operation finished with a reportable problem
        // rather than an unhandled fault. The first matching check returns, so their order does
        // not change the outcome.
        m_bDone = true;
        return;
        }
      // if the minimum configuration information is missing, the application is not able to run. 
      // therefore the exception must be visible for the operator
      if (exception is SymphoniaLogonConfigurationException) // aborts the logon process
        {
        m_bDone = true;
        return;
        }
      // if the server is missing, than the application is not able to run. 
      // therefore the exception must be visible for the operator
      if (exception is SocketException)       // the Symphonia host is not running
        {
        m_bDone = true;
        return;
        }
      // if the fileserver is missing, than the application is not able to run. 
      // therefore the exception must be visible for the operator
      if (exception is System.Net.WebException) // the web services are not accessible
        {
        m_bDone = true;
        return;
        }
      // a SoapException is more or less a wrapper for a symphonia exception
      if (exception is SoapException)
        {
        m_bDone = true;
        return;
        }

      // everything else should be handled as not done, but needs further actions (e.g. exception handling)
      m_bDone = false;
      return;
    }
    /// <summary>
    /// A service result carries more detailed information on a application (not done for application) execution.
    /// </summary>
    /// <param name="sProblemText">failure</param>
    /// <param name="sSolutionText">solving problem</param>
    public void ChangeTo(string sProblemText, string sSolutionText)
    {
      // Any stored exception is dropped; a result built from texts alone always counts as done.
      base.ChangeTo(null, sProblemText, sSolutionText);
      // now it may also be the result of an application failure
      m_bDone = true;
      return;
    }
    /// <summary>
    /// A service result carries more detailed information on the application's status.
    /// </summary>
    /// <param name="bSuccessful">status</param>
    public void ChangeTo(bool bSuccessful)
    {
      // Asking for the status the object already has only marks it done; the base state, including
      // any problem text, stays as it is.
      if (bSuccessful == Successful)
        {
        m_bDone = true;
        return;
        }

      // Switching to successful clears exception, problem and solution in the base.
      if (bSuccessful)
        base.ChangeTo(null, null, null);
      else
        base.ChangeTo(null, "unknown problem", "");

        // now it may also be the result of an application failure
      m_bDone = true;
      return;
    }
    #endregion

  }
} // namespace
