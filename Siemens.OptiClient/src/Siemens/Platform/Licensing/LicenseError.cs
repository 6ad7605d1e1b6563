namespace Siemens.Platform.Licensing
{
  /// <summary>
  /// Why a licence was refused, and what to do.
  /// </summary>
  public class LicenseError
  {
    public LicenseError(string sText, string sSolution)
    {
      Text = sText;
      Solution = sSolution;
    }

    public string Text { get; private set; }

    public string Solution { get; private set; }
  }
}
