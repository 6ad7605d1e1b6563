using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using PridaLor.Logger;
using Siemens.NorsaRio.Office.Common;

namespace Siemens.NorsaRio.Office.Conference
{
    #region ConfTime enum

    public enum ConfTime
    {
        PAST,
        FUTURE,
        ONTIME,
        // not asked yet; the inspector's buttons name the past "expired"
        UNKNOWN,
        TIME_EXPIRED = PAST
    }


    #endregion

    static class CommonHelpers
    {

        private static LogDispatcher log = LogDispatcher.Instance;

     
        
    }
}
