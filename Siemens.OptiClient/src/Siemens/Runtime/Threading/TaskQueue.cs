/*
 * A single background thread drains a lock-guarded queue of delegate-and-argument pairs. Invoke
 * enqueues and pulses the queue's monitor, and Run waits on that same monitor. Nothing runs until
 * Start is called. Stop discards pending tasks and waits up to five seconds for the thread, and a
 * later Start creates a new thread.
 */
namespace Siemens.Runtime.Threading
{
  using System;
  using System.Collections.Generic;
  using System.Threading;

  /// <summary>
  /// Runs the delegates it is handed one after the other on a thread of its own, in the order
  /// they came; at most iMaxLength wait (a queue that is full drops the oldest).
  /// </summary>
  public class TaskQueue : IDisposable
  {
    /// <summary>
    /// Only the other constructor sets a priority, and it leaves the length unbounded, so a bounded
    /// queue always runs at normal priority.
    /// </summary>
    public TaskQueue(string sName, int iMaxLength)
      : this(sName, ThreadPriority.Normal)
    {
      m_iMaxLength = iMaxLength;
    }

    public TaskQueue(string sName, ThreadPriority ePriority)
    {
      m_sName = sName;
      m_ePriority = ePriority;
      m_iMaxLength = int.MaxValue;
    }

    public void Start()
    {
      lock (m_queue)
      {
        if (m_thread != null)
          return;
        m_bRunning = true;
        m_thread = new Thread(Run);
        m_thread.Name = m_sName;
        m_thread.Priority = m_ePriority;
        m_thread.IsBackground = true;
        m_thread.Start();
      }
    }

    public void Stop()
    {
      Thread thread;
      lock (m_queue)
      {
        m_bRunning = false;
        m_queue.Clear();
        thread = m_thread;
        m_thread = null;
        Monitor.PulseAll(m_queue);
      }
      // Joining from the queue's own thread, such as a task calling Stop, would wait on itself, so
      // that case skips the join.
      if (thread != null && thread != Thread.CurrentThread)
        thread.Join(5000);
    }

    public void Invoke(Delegate method)
    {
      Invoke(method, new object[0]);
    }

    public void Invoke(Delegate method, params object[] args)
    {
      lock (m_queue)
      {
        // With iMaxLength 2 and tasks A and B waiting, queuing C drops A.
        if (m_queue.Count >= m_iMaxLength)
          m_queue.Dequeue();
        m_queue.Enqueue(new KeyValuePair<Delegate, object[]>(method, args));
        Monitor.Pulse(m_queue);
      }
    }

    public void Dispose()
    {
      Stop();
    }

    private void Run()
    {
      while (true)
      {
        KeyValuePair<Delegate, object[]> task;
        lock (m_queue)
        {
          while (m_bRunning && m_queue.Count == 0)
            Monitor.Wait(m_queue);
          // Reached after Stop's PulseAll, and the thread then ends.
          if (!m_bRunning)
            return;
          task = m_queue.Dequeue();
        }
        // The task runs outside the lock, so Invoke can queue more work meanwhile.
        try
        {
          task.Key.DynamicInvoke(task.Value);
        }
        catch (Exception e)
        {
          // DynamicInvoke wraps the task's own exception, hence InnerException; the failure is
          // reported under the queue's name and the loop goes on.
          Siemens.Diagnostics.Failure.DoException(e.InnerException ?? e, m_sName);
        }
      }
    }

    private readonly string m_sName;
    private readonly ThreadPriority m_ePriority;
    private readonly int m_iMaxLength;
    private readonly Queue<KeyValuePair<Delegate, object[]>> m_queue = new Queue<KeyValuePair<Delegate, object[]>>();
    private Thread m_thread;
    private bool m_bRunning;
  }
}
