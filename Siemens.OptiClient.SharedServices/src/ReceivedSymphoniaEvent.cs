using Siemens.Symphonia.Services.EventBrokerService;
using System;

namespace Siemens.OptiClient.SharedServices {
  /// <summary>
  /// Object for received symphonia event
  /// </summary>
  class ReceivedSymphoniaEvent {

    /// <summary>
    /// Kept as passed in; the constructor accepts null for either argument and does not check them.
    /// </summary>
    private EventHandler<EventBrokerEventArgs> m_Eventhandler;
    private object m_Content;
    
    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="EventHandler">EventHandler</param>
    /// <param name="Content">object for search of PresenceState</param>
    public ReceivedSymphoniaEvent(EventHandler<EventBrokerEventArgs> EventHandler,object Content) {

      // Both fields are set only here, so an instance never changes after construction.
      m_Eventhandler = EventHandler;
      m_Content = Content;
    }

    /// <summary>
    /// EventHandler
    /// </summary>
    public EventHandler<EventBrokerEventArgs> Eventhandler {
      get { return m_Eventhandler;}
    }

    /// <summary>
    /// object for search of PresenceState
    /// </summary>
    public object Content {
      get { return m_Content; }
    }
  }
}
