namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Escape
{
    /// <summary>
    /// This interface must be implemented by client to receive escape event. This event is in addition to the 'OK' returned by the Escape method itself as it conveys information to the client.
    /// </summary>
    public interface EscapeEventListener
    {
        /// <summary>
        /// This method takes EscapeData type object and contains feature number, reason behind call and array of additional properties.
        /// </summary>
        void onEscape(EscapeData data);
    }
}
