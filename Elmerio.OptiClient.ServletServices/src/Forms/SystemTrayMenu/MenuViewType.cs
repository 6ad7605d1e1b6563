/*
 * Seven view-opening actions numbered 0 to 6, with OpenExtendedView as the zero default.
 */
namespace Elmerio.OptiClient.ServletServices.Forms.SystemTrayMenu
{
  public enum MenuViewType
  {
    OpenExtendedView = 0,
    OpenCallHistory = 1,
    OpenConference = 2,
    OpenVoiceMail = 3,
    OpenMyContactBoard = 4,
    OpenMyChatHistory = 5,
    OpenActionTopBar = 6,
  }
}
