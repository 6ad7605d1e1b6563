/*
 * Names the backgrounds a client Button can ask for through BackgroundType.
 */
namespace Siemens.OptiClient.Forms
{
  public enum ButtonBackgroundTypes
  {
    Standard,
    Tab_Style,
    Flat,
    HorizontalGradient,
    Small
  }
}
