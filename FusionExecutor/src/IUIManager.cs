using System.Windows.Forms;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
 
namespace Siemens.NorsaRio.Sdk.Osc.Executor {
    /// <summary>
    /// This interface defines actions, which are executed in the SDK in situations
    /// where the SDK needs input from the user. Examples are the "MakeCallFeature",
    /// where the SDK needs to show a dialog where the user can enter a telephone number.
    ///
    /// An application utilizing the SDK must also use implementations of this interface,
    /// so that the application has full control over the UI issues.
    ///
    /// If an application never causes the SDK to call the functions
    /// defined here, it is not necessary to use a real implementation here. Also,
    /// depending on the feature in question, some implementations may throw
    /// UnsupportedOperationException's, some may not.
    /// </summary>
    public interface IUIManager {
        /// <summary>
        /// This method is called when the SDK requires a telephone number to carry out the
        /// MakeCallFeature. The user should be presented with a possibility to input a phone number.
        /// </summary>
        /// <param name="callback">The callback where the selected phone number should be returned.</param>
        void showMakeCallDialog(IPhoneNumberSelectionCallback callback);


        /// <summary>
        /// This method is called when the SDK requires a telephone number out of a given Contact to
        /// carry out the MakeCallFeature for a specified user or for any other reason.
        /// The user should be presented with a possibility to select a phone number from the given contact.
        /// In some cases, only phone numbers from the first Contact.PhoneAddress will be provided here!
        /// </summary>
        /// <param name="extended">
        /// "true" means, that the user should be presented with the option to select subfields
        /// of phone numbers via a submenu.
        /// </param>
        /// <param name="okButtonText">The text for the OK-Button.</param>
        /// <param name="contact">The contact.</param>
        /// <param name="callback">The callback where the selected phone number should be returned.</param>
        void showPhoneNumberSelectionDialog(bool extended, string okButtonText, Contact contact, IPhoneNumberSelectionCallback callback);


        /// <summary>
        /// Show a dialog window.</summary>
        /// <param name="form">Window of the dialog that should be shown.</param>
        void showDialog(Form form);


        /// <summary>
        /// Show a dialog window.
        /// </summary>
        /// <param name="form">dialog window that should be shown</param>
        /// <param name="moveWindowToCursor">true to move window to current mouse cursor position</param>
        void showDialog(Form form, bool moveWindowToCursor);


        /// <summary>
        /// Called by the SDK if the Fusion executable should be ended as soon as possible. This happens, e.g.,
        /// when a second Fusion instance is started.
        /// </summary>
        void exit();
    }
}
