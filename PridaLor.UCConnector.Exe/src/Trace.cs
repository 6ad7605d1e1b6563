/*
 * Routes this executable's trace lines to the shared diagnostics writer under one fixed category.
 * The TWE and TWL overloads add an " (E)" or " (L)" marker, plus " - " and extra text when given,
 * so TWL("CheckMutex", "false") writes "CheckMutex (L) - false".
 */
namespace PridaLor.UCConnector.Exe
{
  using Siemens.Diagnostics;

  internal static class Trace
  {
    /// <summary>
    /// Category passed with every line this class writes.
    /// </summary>
    static readonly string sCategory = "UCEXE";

    internal static void TWE(string sMessage, string sAdditionalText)
    {
      Siemens.Diagnostics.Trace.WriteLine(sMessage + " (E) - " + sAdditionalText, sCategory);
    }

    internal static void TWE(string sMessage)
    {
      Siemens.Diagnostics.Trace.WriteLine(sMessage + " (E)", sCategory);
    }

    internal static void TWL(string sMessage, string sAdditionalText)
    {
      Siemens.Diagnostics.Trace.WriteLine(sMessage + " (L) - " + sAdditionalText, sCategory);
    }

    internal static void TWL(string sMessage)
    {
      Siemens.Diagnostics.Trace.WriteLine(sMessage + " (L)", sCategory);
    }

    internal static void TW(string sMessage)
    {
      // Writes the message unchanged, with no marker.
      Siemens.Diagnostics.Trace.WriteLine(sMessage, sCategory);
    }
  }
}
