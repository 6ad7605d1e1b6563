namespace Siemens.OptiClient.MailboxService
{
  using System;

  /// <summary>
  /// A new voice mail, by the time of the newest one.
  /// </summary>
  public class VoiceMailReceivedEventArgs : EventArgs
  {
    public VoiceMailReceivedEventArgs(DateTime dateTimeOfLastVoiceMail)
    {
      DateTimeOfLastVoiceMail = dateTimeOfLastVoiceMail;
    }

    public DateTime DateTimeOfLastVoiceMail { get; private set; }
  }
}
