/*
 * Tray menu entry kinds numbered 0 to 15; names shared with ButtonExType carry different numbers,
 * because this list lacks rules and adds entries.
 */
namespace Elmerio.OptiClient.ServletServices.Forms.SystemTrayMenu
{
  public enum MenuType
  {
    device = 0,
    presence = 1,
    webclient = 2,
    contactlist = 3,
    business = 4,
    mobile = 5,
    home = 6,
    video = 7,
    views = 8,
    info = 9,
    settings = 10,
    exit = 11,
    errorsWarnings = 12,
    missedNotifications = 13,
    elmerioImage = 14,
    custom = 15,
  }
}
