#region

#endregion

namespace Siemens.Symphonia.Services.EventBrokerService
{
    #region

    using System;

    #endregion
    
    /// <summary>
    /// supplies EventDTOs
    /// </summary>
    public class EventBrokerEventArgs : EventArgs
    {
        /// <summary>
        /// The EventDto object.
        /// </summary>
        private readonly object m_oEventDto;

        /// <summary>
        /// The event object.
        /// </summary>
        private readonly object m_oEvent;

        /// <summary>
        /// Initializes a new instance of the <see cref="EventBrokerEventArgs"/> class.
        /// </summary>
        /// <param name="oEventDto">Event data object.</param>
        public EventBrokerEventArgs(object oEventDto)
        {
            // Event stays null with this constructor; only the two-argument form sets it.
            m_oEventDto = oEventDto;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="EventBrokerEventArgs"/> class.
        /// </summary>
        /// <param name="oEventDto">Event data object.</param>
        /// <param name="oEvent">The event object.</param>
        public EventBrokerEventArgs(object oEventDto, object oEvent)
        {
            // Both values are stored as object; a handler must cast them to the types the raiser
            // passed.
            m_oEventDto = oEventDto;
            m_oEvent = oEvent;
        }

        /// <summary>
        /// Gets event data object.
        /// </summary>
        public object EventDto
        {
            get
            {
                return m_oEventDto;
            }
        }

        /// <summary>
        /// Gets the event object.
        /// </summary>
        public object Event
        {
            get
            {
                return m_oEvent;
            }
        }
    } // End of class EventBrokerEventArgs
} // End of namespace Siemens.Symphonia.Services.EventBrokerService
