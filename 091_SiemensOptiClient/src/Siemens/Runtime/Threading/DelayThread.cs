namespace Siemens.Runtime.Threading
{
  using System;
  using System.Threading;

  /// <summary>
  /// Calls a delegate once on a thread of its own after a delay (seconds).
  /// </summary>
  public class DelayThread
  {
    public DelayThread(string sName, int iDelaySeconds, Delegate method, object[] args)
    {
      m_thread = new Thread(() =>
      {
        Thread.Sleep(iDelaySeconds * 1000);
        try
        {
          method.DynamicInvoke(args);
        }
        catch (Exception e)
        {
          Siemens.Diagnostics.Failure.DoException(e.InnerException ?? e, sName);
        }
      });
      m_thread.Name = sName;
      m_thread.IsBackground = true;
    }

    public void Start()
    {
      m_thread.Start();
    }

    private readonly Thread m_thread;
  }
}
