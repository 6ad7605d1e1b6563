namespace Siemens.Runtime.Threading
{
  using System;
  using System.Threading;

  /// <summary>
  /// Calls a delegate once on a thread of its own after a delay (seconds, or milliseconds where a
  /// priority is given).
  /// </summary>
  public class DelayThread
  {
    public enum DelayThreadState
    {
      Waiting,
      Running,
      Succeeded,
      Abandoned
    }

    public DelayThread(string sName, int iDelaySeconds, Delegate method, object[] args)
      : this(sName, iDelaySeconds * 1000, ThreadPriority.Normal, method, args)
    {
    }

    public DelayThread(string sName, int iDelayMilliseconds, ThreadPriority ePriority, Delegate method, object[] args)
    {
      m_thread = new Thread(() =>
      {
        Thread.Sleep(iDelayMilliseconds);
        State = DelayThreadState.Running;
        try
        {
          method.DynamicInvoke(args);
          State = DelayThreadState.Succeeded;
        }
        catch (Exception e)
        {
          State = DelayThreadState.Abandoned;
          Siemens.Diagnostics.Failure.DoException(e.InnerException ?? e, sName);
        }
      });
      m_thread.Name = sName;
      m_thread.Priority = ePriority;
      m_thread.IsBackground = true;
    }

    /// <summary>
    /// Waiting until the delay is over, Running the call, then Succeeded, or Abandoned when the call failed.
    /// </summary>
    public DelayThreadState State { get; private set; }

    public void Start()
    {
      m_thread.Start();
    }

    private readonly Thread m_thread;
  }
}
