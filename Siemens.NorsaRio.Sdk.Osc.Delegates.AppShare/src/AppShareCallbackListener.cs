/*
 * Declares the listener a caller can pass to the app-share delegate. It adds a session-creation
 * callback and settable provider, identifier, status, fault and URL properties to the common
 * callback members.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.AppShare
{
    public interface AppShareCallbackListener : Siemens.NorsaRio.Sdk.Osc.Common.CommonCallbackListener
    {
        void onCreateSession(ExecutionResult result, Object context);

        bool LyncProvider { get; set; }
        string GUID { get; set; }
        string FaultString { get; set; }
        string StatusMessage { get; set; }
        string StatusCode { get; set; }

        string WebClientURL { get; set; }
        string MasterURL { get; set; }
        string ParticipantURL { get; set; }
        string CachedMasterURL { get; set; }
        string CachedParticipantURL { get; set; }
    }
}
