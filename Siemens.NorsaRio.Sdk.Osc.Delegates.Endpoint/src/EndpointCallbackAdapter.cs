/*
 * Gives every endpoint callback an empty virtual body, so a caller can subclass it and override
 * only the results it cares about instead of implementing all of EndpointCallbackListener. Each
 * method receives an ExecutionResult and the context object handed back to the caller, and the get
 * callbacks also carry the status, capability or Volume values read. Any callback left without an
 * override drops its result silently, and that includes onFault.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint
{
    /// <summary>
    /// Not abstract, so it can be created directly as a listener that ignores every result.
    /// </summary>
    public class EndpointCallbackAdapter : EndpointCallbackListener
    {
        public virtual void onAnswerCall(ExecutionResult result,
                                           Object context)
        {

        }

        public virtual void onReleaseCall(ExecutionResult result,
                                            Object context)
        {

        }

        public virtual void onDirectCallPickup(ExecutionResult result,
                                                 Object context)
        {

        }

        public virtual void onCallPickupGroup(ExecutionResult result,
                                                Object context)
        {

        }

        public virtual void onSetDeviceFeature(ExecutionResult result,
                                                 Object context)
        {

        }


        /// <summary>
        /// status holds the single feature that was asked for; the empty body ignores it along with
        /// the result.
        /// </summary>
        public virtual void onGetDeviceFeature(ExecutionResult result,
                                                 DeviceFeatureStatus status,
                                                 Object context)
        {

        }


        /// <summary>
        /// states is an array of DeviceFeatureStatus, and nothing here checks it for null or
        /// length.
        /// </summary>
        public virtual void onGetDeviceFeatures(ExecutionResult result,
                                                  DeviceFeatureStatus[] states,
                                                  Object context)
        {

        }


        /// <summary>
        /// It has the same signature as onGetDeviceFeatures, but overriding one does not route the
        /// other's results to it, so a subclass wanting both must override both.
        /// </summary>
        public virtual void onGetDeviceFeatures2(ExecutionResult result,
                                                   DeviceFeatureStatus[] states,
                                                   Object context)
        {

        }

        public virtual void onSetCallFeature(ExecutionResult result,
                                               Object context)
        {

        }

        public virtual void onGetCallFeature(ExecutionResult result,
                                               CallFeatureStatus status,
                                               Object context)
        {

        }

        public virtual void onGetCallFeatures(ExecutionResult result,
                                                CallFeatureStatus[] states,
                                                Object context)
        {

        }

        public virtual void onGetCallFeatures2(ExecutionResult result,
                                                  CallFeatureStatus[] states,
                                                  Object context)
        {

        }


        /// <summary>
        /// capabilities arrives as DeviceCapabilityStatus entries, each pairing one capability with
        /// its enabled flag.
        /// </summary>
        public virtual void onGetDeviceCapabilities(ExecutionResult result,
                                                      DeviceCapabilityStatus[] capabilities,
                                                      Object context)
        {

        }


        public virtual void onGetDeviceCapabilities2(ExecutionResult result,
                                                       DeviceCapabilityStatus[] capabilities,
                                                       Object context)
        {

        }


        public virtual void onGetCallCapabilities(ExecutionResult result,
                                                    CallCapabilityStatus[] capabilities,
                                                    Object context)
        {

        }


        public virtual void onGetCallCapabilities2(ExecutionResult result,
                                                      CallCapabilityStatus[] capabilities,
                                                      Object context)
        {

        }


        public virtual void onSetAudioChannelVolume(ExecutionResult result,
                                                      Object context)
        {

        }


        /// <summary>
        /// volume carries both the channel and its level, which Volume keeps between 0 and 100.
        /// </summary>
        public virtual void onGetAudioChannelVolume(ExecutionResult result,
                                                      Volume volume,
                                                      Object context)
        {

        }


        /// <summary>
        /// Receives a Volume array rather than a single Volume; the empty body ignores it.
        /// </summary>
        public virtual void onGetAudioChannelStatus(ExecutionResult result,
                                                      Volume[] volume,
                                                      Object context)
        {

        }

        /// <summary>
        /// This is the only method here not declared in EndpointCallbackListener. It receives an
        /// exception rather than an ExecutionResult, and the empty body swallows it unless a
        /// subclass overrides it.
        /// </summary>
        public virtual void onFault(System.Exception exception, Object context)
        {

        }
    }
}
