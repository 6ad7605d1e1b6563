/*
 * Receives the outcome of creating or deleting an observation entry, as a success flag and a
 * failure message.
 */
using Microsoft.Office.Interop.Outlook;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.TellMeWhen
{
    interface ITMWListener
    {
        void onTMWCreateCompleted(bool success, string failMessage, Entry observation);
        void onTMWDeleteCompleted(bool success, string failMessage, Entry observation);
    }
}
