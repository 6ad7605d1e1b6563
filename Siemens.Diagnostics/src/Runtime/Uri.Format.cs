namespace Siemens.Runtime
{
  /// <summary>
  /// The address's format, as the client's communication addresses name it (its scheme: "tel",
  /// "mailto", "sip", ...).
  /// </summary>
  public partial class Uri
  {
    public string Format
    {
      get { return Scheme; }
    }
  }
}
