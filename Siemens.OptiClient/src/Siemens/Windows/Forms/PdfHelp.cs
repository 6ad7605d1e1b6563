namespace Siemens.Windows.Forms
{
  using System.Diagnostics;
  using System.IO;

  /// <summary>
  /// The program's help, a PDF beside it.
  /// </summary>
  public static class PdfHelp
  {
    /// <summary>
    /// Opens the help ("Help.pdf" beside the program) with the program the system opens PDFs with; nothing when there is none.
    /// </summary>
    public static void Show()
    {
      string sFile = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Help.pdf");
      if (File.Exists(sFile))
        Process.Start(sFile);
    }
  }
}
