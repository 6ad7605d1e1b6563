namespace Siemens.OptiClient.PhoneControls
{
  /// <summary>
  /// A participant picked for a conference or a group chat, with the number chosen to reach it.
  /// </summary>
  public class ConferenceSettingsParticipant
  {
    public ConferenceSettingsParticipant(string sSelectedPhoneNumber, string sDisplayName)
    {
      SelectedPhoneNumber = sSelectedPhoneNumber;
      Participant = new ParticipantInfo { DisplayName = sDisplayName };
    }

    public string SelectedPhoneNumber { get; set; }

    public ParticipantInfo Participant { get; private set; }

    public class ParticipantInfo
    {
      public string DisplayName { get; set; }

      public string Chat { get; set; }
    }
  }
}
