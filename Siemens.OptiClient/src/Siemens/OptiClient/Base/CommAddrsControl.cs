namespace Siemens.OptiClient.Base
{
  using System.Windows.Forms;

  /// <summary>
  /// A part of the contact page that edits the addresses of one format; ApplyChanges takes the
  /// entries into the contact.
  /// </summary>
  public class CommAddrsControl : UserControl
  {
    public CommAddrsControl(string sFormat, string sCaption)
    {
      Format = sFormat;
      Caption = sCaption;
    }

    public string Format { get; private set; }

    public string Caption { get; private set; }

    public virtual bool ApplyChanges()
    {
      return true;
    }
  }
}
