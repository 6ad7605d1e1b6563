/*
 * Supplies a do-nothing implementation of the app-share callback listener. Its callbacks have
 * empty virtual bodies and its properties are plain auto-properties, so a subclass overrides only
 * what it needs.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.AppShare
{
    public class AppShareCallbackAdapter : AppShareCallbackListener
    {
        /// <summary>
        /// Does nothing unless a subclass overrides it.
        /// </summary>
        public virtual void onCreateSession(ExecutionResult result, Object context) { }

        public bool LyncProvider { get; set; }
        public string GUID { get; set; }
        public string FaultString { get; set; }
        public string StatusMessage { get; set; }
        public string StatusCode { get; set; }

        public string WebClientURL { get; set; }
        public string MasterURL { get; set; }
        public string ParticipantURL { get; set; }
        public string CachedMasterURL { get; set; }
        public string CachedParticipantURL { get; set; }

        /// <summary>
        /// Also empty, so faults are ignored unless overridden.
        /// </summary>
        public virtual void onFault(System.Exception exception, Object context) { }
    }
}
