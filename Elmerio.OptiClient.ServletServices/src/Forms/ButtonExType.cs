/*
 * Button kinds named device through custom, numbered 0 to 14 in declaration order, with device as
 * the zero default.
 */
namespace Elmerio.OptiClient.ServletServices.Forms
{
  public enum ButtonExType
  {
    device = 0,
    rules = 1,
    presence = 2,
    webclient = 3,
    contactlist = 4,
    business = 5,
    mobile = 6,
    home = 7,
    video = 8,
    views = 9,
    info = 10,
    settings = 11,
    exit = 12,
    errorsWarnings = 13,
    custom = 14,
  }
}
