/*
 * Delegate types for the view manager's notifications; each carries only plain values such as ids,
 * numbers, flags, texts or a string list, so no event-args class is needed to raise them.
 */
namespace Siemens.OptiClient.Plugins
{
  using System.Collections.Generic;

  // What a view manager tells the views of the client.

  public delegate void HandoverToSoftphoneEventHandler(string sCallId);

  public delegate void SetSettingsPaneStateEventHandler(bool bOpen);

  public delegate void NumberToDialEventHandler(string sNumber);

  public delegate void OutOfOfficeMessageEventHandler(string sEmail, bool bOutOfOffice, string sMessage);

  public delegate void OutOfOfficeMessageToWCEventHandler(string sOutOfOffice);

  public delegate void OfficeIntegrationLoginStatusToWCEventHandler(bool bLoginStatus, string sAccount);

  public delegate void SendMyContactsFoundEventHandler(List<string> contactsFound, string sSearchValue);
}
