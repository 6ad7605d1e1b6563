namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Escape
{
    /// <summary>
    /// This class is an adapter of the EscapeEventListener interface. It implements all methods in the interface with an empty body.
    /// </summary>
    public class EscapeEventAdapter : EscapeEventListener
    {
        /// <summary>
        /// This method takes EscapeData type object and contains feature number, reason behind call and array of additional properties.
        /// </summary>
        public virtual void onEscape(EscapeData data)
        {
            // Nothing to implement in the body
        }
    }
}
