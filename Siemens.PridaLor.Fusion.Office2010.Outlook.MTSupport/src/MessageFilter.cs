using System;
using System.Runtime.InteropServices;
using PridaLor.Logger;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.MTSupport
{
    // Class containing the IOLEMessageFilter
    // thread error-handling functions.
    [Serializable]
    public class MessageFilter : IOleMessageFilter
    {
        protected static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// One shared filter object is reused across Register calls; savedFilter holds whatever was
        /// installed before.
        /// </summary>
        private static MessageFilter myFilter = null;
        private static bool saveSuccessful = false;
        private static IOleMessageFilter savedFilter = null;

        [DllImport("Ole32.dll")]
        private static extern int CoRegisterMessageFilter(IOleMessageFilter newFilter, out IOleMessageFilter oldFilter);

        // Registers the new message filter implementation
        // with the default IOleMessageFilter function.
        public static void Register()
        {
            if (myFilter == null)
            {
                myFilter = new MessageFilter();
            }
            savedFilter = null;

            // A zero HRESULT means the filter is installed; only then is the previous filter
            // restored by Revoke.
            try
            {
                saveSuccessful = (CoRegisterMessageFilter(myFilter, out savedFilter) == 0);
            }
            catch (DllNotFoundException)
            {
                // No COM here (Mono on Linux): there is no filter to install.
                saveSuccessful = false;
            }
        }

        // Restore the filter with which we were originally
        // Registered. Call this method before exiting your program.
        public static void Revoke()
        {
            // Without a successful Register there is nothing saved to put back, so the previous
            // filter is left alone.
            if (saveSuccessful)
            {
                IOleMessageFilter pOld = null;

                CoRegisterMessageFilter(savedFilter, out pOld);
            }

            saveSuccessful = false;
        }

        #region IOleMessageFilter methods

        // IOleMessageFilter::HandleInComingCall
        int IOleMessageFilter.HandleInComingCall(int dwCallType, IntPtr hTaskCaller, int dwTickCount, IntPtr lpInterfaceInfo)
        {
            return 0; // SERVERCALL_ISHANDLED
        }

        // IOleMessageFilter::RetryRejectedCall
        int IOleMessageFilter.RetryRejectedCall(IntPtr hTaskCallee, int dwTickCount, int dwRejectType)
        {
            // Reject type 2 is SERVERCALL_RETRYLATER; answering 99 asks COM to retry the call at
            // once.
            if (dwRejectType == 2)
            {
                return 99; // Retry immediately
            }
            // Any negative value tells COM to give up and fail the call to the caller.
            return -1;
        }

        // IOleMessageFilter::MessagePending
        int IOleMessageFilter.MessagePending(IntPtr hTaskCallee, int dwTickCount, int dwPendingType)
        {
            return 2; // PENDINGMSG_WAITDEFPROCESS
        }

        #endregion
    }
}
