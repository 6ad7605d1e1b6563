/*
 * Event arguments that carry one event payload object, given at construction and exposed read-only
 * through two properties that both return the same stored reference.
 */
using System;
using Siemens.Diagnostics;
using Siemens.OptiClient.EventBroker;
using Siemens.Runtime.Threading;

namespace Siemens.OptiClient.SharedServices
{
  public class EventBrokerEventArgs : System.EventArgs
  {
    public EventBrokerEventArgs(Object oEventDto)
    {
      m_oEventDto = oEventDto;
    }

    [Obsolete("Use EventDto")]
    public Object objEventDTO
    {
      get { return m_oEventDto; }
    }

    public object EventDto
    {
      get { return m_oEventDto; }
    }

    private Object m_oEventDto;
  }
}
