namespace Siemens.OptiClient.PhoneControls
{
  using System;
  using Siemens.OptiClient.Base.Contacts;

  public delegate void SearchEventHandler(SearchEventArgs e);

  /// <summary>
  /// An action chosen in the contact search: what, on which address, for which contact or participants.
  /// </summary>
  public class SearchEventArgs : EventArgs
  {
    public SearchEventArgs(SearchAction eAction, string sActionValue, Contact contact, ConferenceSettingsParticipant[] participants)
    {
      Action = eAction;
      ActionValue = sActionValue;
      Contact = contact;
      ConferenceSettingsParticipant = participants;
    }

    public SearchAction Action { get; private set; }

    public string ActionValue { get; private set; }

    public Contact Contact { get; private set; }

    public ConferenceSettingsParticipant[] ConferenceSettingsParticipant { get; private set; }
  }
}
