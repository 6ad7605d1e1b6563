/*
 * Supplies string content and looks up the wrapper for a given ribbon control ID.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper
{
    public interface IRibbonControlContainerWrapper
    {
        string getContent();
        IRibbonControlWrapper getRibbonControlWrapper(string controlId);
    }
}
