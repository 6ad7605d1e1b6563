namespace Siemens.OptiClient.PhoneControls
{
  /// <summary>
  /// What the user chose to do with the contacts found.
  /// </summary>
  public enum SearchAction
  {
    Dial,
    VideoCall,
    Chat,
    Mail,
    Appsharing,
    TellMeWhen,
    ConferenceStart,
    ConferenceCreate,
    MailGroup,
    ChatGroup,
    AppsharingGroup
  }
}
