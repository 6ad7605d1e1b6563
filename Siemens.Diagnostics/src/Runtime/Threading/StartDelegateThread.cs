namespace Siemens.Runtime.Threading
{
  using System;
  using System.Threading;

  /// <summary>
  /// Runs a task once on a thread of its own, a delay after Start, so that a service starts its
  /// work (a logon, a first query) without holding up the client's start. Stop before the delay
  /// has passed cancels it.
  /// </summary>
  public class StartDelegateThread
  {
    public StartDelegateThread(string sName, ThreadPriority priority, int iDelayMs, Delegate method, object[] args = null)
    {
      m_sName = sName;
      m_priority = priority;
      m_iDelayMs = iDelayMs;
      m_method = method;
      m_args = args;
    }

    public void Start()
    {
      m_cancel.Reset();
      Thread thread = new Thread(Run);
      thread.Name = m_sName;
      thread.Priority = m_priority;
      thread.IsBackground = true;
      thread.Start();
    }

    /// <summary>
    /// Cancels the task unless it has begun.
    /// </summary>
    public void Stop()
    {
      m_cancel.Set();
    }

    private void Run()
    {
      if (m_cancel.WaitOne(m_iDelayMs))
        return;
      try
      {
        m_method.DynamicInvoke(m_args);
      }
      catch (Exception e)
      {
        Siemens.Diagnostics.Trace.WriteLine(m_sName + " - " + (e.InnerException ?? e).ToString(), "THRD");
      }
    }

    private readonly string m_sName;
    private readonly ThreadPriority m_priority;
    private readonly int m_iDelayMs;
    private readonly Delegate m_method;
    private readonly object[] m_args;
    private readonly ManualResetEvent m_cancel = new ManualResetEvent(false);
  }
}
