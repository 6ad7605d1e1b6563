namespace Siemens.OptiClient.Plugins
{
  using System.Collections.Generic;
  using Siemens.OptiClient.Serialization;
  using Siemens.OptiClient.Plugins.Services;

  /// <summary>
  /// A part the client loads: created by the host with its parameters, asked for its services,
  /// started, and stopped when the client ends.
  /// </summary>
  public abstract class Plugin : Component
  {
    protected Plugin(Parameter param)
    {
      m_param = param;
      State = States.Loaded;
    }

    public States State { get; protected set; }

    /// <summary>
    /// The parameters the plug-in was created with.
    /// </summary>
    public Parameter Parameter
    {
      get { return m_param; }
    }

    public virtual void Start()
    {
      State = States.Running;
    }

    public virtual void Stopp()
    {
      State = States.Stopped;
    }

    /// <summary>
    /// The services the plug-in offers to the others.
    /// </summary>
    public virtual IEnumerable<Service> GetServices()
    {
      return new Service[0];
    }

    private readonly Parameter m_param;
  }
}
