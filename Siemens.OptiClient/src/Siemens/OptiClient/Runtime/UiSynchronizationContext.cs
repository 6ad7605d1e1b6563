namespace Siemens.OptiClient.Runtime
{
  using System.Threading;
  using System.Windows.Forms;

  /// <summary>
  /// Runs work on the UI thread that created it, through a control of that thread. (Mono's
  /// WindowsFormsSynchronizationContext serves only the first UI thread of a process, so a client
  /// started again in the same process would post to a thread that has ended.)
  /// </summary>
  internal sealed class UiSynchronizationContext : SynchronizationContext
  {
    public UiSynchronizationContext()
    {
      m_control.CreateControl();
    }

    public override void Send(SendOrPostCallback d, object state)
    {
      if (m_control.InvokeRequired)
        m_control.Invoke(d, state);
      else
        d(state);
    }

    public override void Post(SendOrPostCallback d, object state)
    {
      m_control.BeginInvoke(d, state);
    }

    public override SynchronizationContext CreateCopy()
    {
      return this;
    }

    private readonly Control m_control = new Control();
  }
}
