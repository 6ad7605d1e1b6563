namespace Siemens.NorsaRio.Sdk.Osc.Executor {
    /// <summary>
    /// Callback interface for delivering the phone number selected and confirmed by the user in
    /// a UIManager#showPhoneNumberSelectionDialog(boolean, String, Contact, IPhoneNumberSelectionCallback)
    /// </summary>
    public interface IPhoneNumberSelectionCallback {
        /// <summary>
        /// Called when the selection dialog was confirmed. 
        /// </summary>
        /// <param name="phoneNumber">The phone number selected by the user.</param>
        void executeSelected(string phoneNumber);


        /// <summary>
        /// Called when the selection dialog was cancelled.
        /// </summary> 
        void cancelSelection();
    }
}
