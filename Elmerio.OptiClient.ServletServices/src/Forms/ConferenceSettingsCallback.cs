/*
 * Paired confirm and cancel callbacks for conference and group chat settings; each confirm
 * receives a title, participants and a web-conference provider name.
 */
namespace Elmerio.OptiClient.ServletServices.Forms
{
  public interface ConferenceSettingsCallback
  {
    void onConferenceOk(string title, Siemens.OptiClient.PhoneControls.ConferenceSettingsParticipant[] participants, string webConfProviderName);
    void onConferenceCancel();
    void onGroupChatOk(string title, Siemens.OptiClient.PhoneControls.ConferenceSettingsParticipant[] participants, string webConfProviderName);
    void onGroupChatCancel();
  }
}
