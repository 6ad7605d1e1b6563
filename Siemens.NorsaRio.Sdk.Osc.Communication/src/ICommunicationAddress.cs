using System.Collections.Generic;

namespace Siemens.NorsaRio.Sdk.Osc.Communication
{
    /// <summary>
    /// Read access to a contact's addresses. Implementations may return null for the UC list when
    /// none was supplied.
    /// </summary>
    public interface ICommunicationAddress
    {
        /// Returns a list of PhoneNumber with details of each number
        List<PhoneNumber> getPhoneNumbers();
        /// Returns the raw address for calling.
        string getRawAddress();
        /// <summary>
        /// This is the only way the raw address gets set. Until it is called, getRawAddress returns
        /// null in CommunicationAddress.
        /// </summary>
        void setRawAddress(string raw);
        /// Returns the email address
        string getEmailAddress();
        /// Returns the chat address
        string getChatAddress();
        /// Returns the pridalor address
        string getPridaLorAddress();
        /// Returns the display name
        string getName();

       /// <summary>
       /// Returns a list of UC PhoneNumber with details of each UC number
       /// </summary>
       /// <returns></returns>
        List<PhoneNumber> getUCPhoneNumbers();

      /// <summary>
      /// Is there any UC Phone Numbers.
      /// </summary>
      /// <returns></returns>
        bool IsThereUCPhoneNumbers();
    }
}
