using Outlook = Microsoft.Office.Interop.Outlook;
namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools
{
    /// <summary>
    /// Manages context info (such as the one of application
    /// </summary>
    public static class OutlookContext
    {
        /// <summary>
        /// Stores the outlook application instance
        /// </summary>
        static Microsoft.Office.Interop.Outlook.Application olApplication = null;

        /// <summary>
        /// Stores the outlook application instance
        /// </summary>
        public static void setOutlookApplication(Microsoft.Office.Interop.Outlook.Application olApplication)
        {
            // Must run before any OutlookContacts is built, because its constructor reads this
            // value.
            OutlookContext.olApplication = olApplication;
        }

        /// <summary>
        /// Provies access to outlook application instance
        /// </summary>
        public static Microsoft.Office.Interop.Outlook.Application getOutlookApplication()
        {
            // Returns null until setOutlookApplication has been called.
            return olApplication;
        }
    }
}
