using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint;
using AudioChannel = Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint.AudioChannel;
using CallCapabilityStatus = Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint.CallCapabilityStatus;
using CallFeature = Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint.CallFeature;
using CallFeatureStatus = Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint.CallFeatureStatus;
using DeviceCapabilityStatus = Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint.DeviceCapabilityStatus;
using DeviceFeature = Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint.DeviceFeature;
using DeviceFeatureStatus = Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint.DeviceFeatureStatus;
using Volume = Siemens.NorsaRio.Sdk.Osc.Delegates.Endpoint.Volume;
using RequestParams = Siemens.NorsaRio.Sdk.Osc.Communication.Request.RequestParams;
using EventHandler = Siemens.NorsaRio.Sdk.Osc.Common.EventHandler;
using Subscription = Siemens.NorsaRio.Sdk.Osc.Common.Subscription;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Endpoint
{
    /// <summary>
    /// Client side implementation of endpoint delegate
    /// </summary>
    public sealed class EndpointDelegateImpl : AbstractDelegate,
                                               EndpointDelegate,
                                               EventHandler
    {
        /// <summary>
        /// Endpoint event listener
        /// </summary>
        private EndpointEventListener listener;

        /// <summary>
        /// Current Subscription while Listening Events
        /// </summary>
        private Subscription subscription;

        /// <summary>
        /// Answer an incoming call
        /// </summary>
        public void answerCall()
        {
            // The null cast selects the RequestParams overload; without it, the call would be
            // ambiguous with the listener overload.
            answerCall((RequestParams)null);
        }

        /// <summary>
        /// Answer an incoming call
        /// ResultParameter = none;
        /// RequestResult = FAILED (If status feature deactivated or network busy)
        /// </summary>
        /// <param name="reqParams">Request Parameters</param>
        public void answerCall(RequestParams reqParams)
        {
            // This is the blocking form: awaitReply waits on the handle, and the overload with a
            // listener returns at once without waiting.
            answerCallAsync(null, reqParams).awaitReply();
        }

        /// <summary>
        /// Answer an incoming call
        /// ResultParameter = none;
        /// RequestResult = FAILED (If status feature deactivated or network busy)
        /// </summary>
        /// <param name="listener">Endpoint callback listener to get the reply</param>
        /// <param name="reqParams">Request Parameters</param>
        public void answerCall(EndpointCallbackListener listener, RequestParams reqParams)
        {
            // The returned handle is discarded, so the result reaches the caller only through the
            // listener.
            answerCallAsync(listener, reqParams);
        }

        ///<summary>
        ///Answer an incoming call.
        ///ResultParameters = none;
        ///RequestResult = FAILED (If status feature deactivated or network busy)
        ///</summary> 
        ///<param name="callback">On reply triggers the registered callback.</param>
        ///<returns>RequestHandle delivers upon being resolved the the endpoint's feature status</returns> 
        private Communication.Request.RequestHandle answerCallAsync(EndpointCallbackListener listener,
            Communication.Request.RequestParams reqParams)
        {
            var answerCallReq = new AnswerCallRequest();
            return sendEndpointRequest(answerCallReq, listener, reqParams);
        }

        /// <summary>
        /// Clear an active or incomming call.
        /// ResultParameter = none;
        /// RequestResult = FAILED (If status feature deactivated or network busy);
        /// </summary>
        public void releaseCall()
        {
            // The cast to RequestParams picks the blocking overload rather than one taking a
            // listener.
            releaseCall((RequestParams)null);
        }

        /// <summary>
        /// Clear an active or incomming call.
        /// ResultParameters = none;
        /// RequestResult = FAILED (If status feature deactivated or network busy);
        /// </summary>
        /// <param name="reqParams">Request Parameters</param>
        public void releaseCall(RequestParams reqParams)
        {
            // This blocks until the reply arrives; the reply content is not used because release
            // has no result parameter.
            releaseCallAsync(null, reqParams).awaitReply();
        }

        /// <summary>
        /// Clear an active or incomming call. 
        /// ResultParameters = none;
        /// RequestResult = FAILED (If status feature deactivated or network busy);
        /// </summary>
        /// <param name="listener">Endpoint callback listener to get the reply</param>
        /// <param name="reqParams">Request Parameters</param>
        public void releaseCall(EndpointCallbackListener listener, RequestParams reqParams)
        {
            // Fire-and-forget: the handle is dropped, and completion is reported only to the
            // listener.
            releaseCallAsync(listener, reqParams);
        }

        ///<summary>
        ///Clear an active or incoming call.
        ///ResultParameters = none;
        ///RequestResult = FAILED (If status feature deactivated or network busy);
        ///</summary>
        ///<param name="callback">On reply triggers the registered callback.</param>
        ///<returns>RequestHandle delivers upon being resolved the the endpoint's feature status</returns> 
        private Communication.Request.RequestHandle releaseCallAsync(EndpointCallbackListener listener,
            Communication.Request.RequestParams reqParams)
        {
            var releaseCallReq = new ReleaseCallRequest();
            return sendEndpointRequest(releaseCallReq, listener, reqParams);
        }

        /// <summary>
        /// Direct the Call Pickup to the ringing station with the Phone Number dedicated.
        /// </summary>
        /// <param name="phoneNo">Phone Number</param>
        public void directCallPickup(string phoneNo)
        {
            // The cast picks the blocking overload; passing a plain null would be ambiguous
            // between the two overloads.
            directCallPickup(phoneNo, (RequestParams)null);
        }

        /// <summary>
        /// Direct the Call Pickup to the ringing station with the Phone Number dedicated.
        /// </summary>
        /// <param name="phoneNo">Phone Number</param>
        /// <param name="reqParams">Request Parameters</param>
        public void directCallPickup(string phoneNo, RequestParams reqParams)
        {
            // The phone number is validated inside the async helper, so this blocking path throws
            // on null or empty before anything is sent.
            directCallPickupAsync(phoneNo, null, reqParams).awaitReply();
        }

        /// <summary>
        /// Direct the Call Pickup to the ringing station with the Phone Number dedicated.
        /// </summary>
        /// <param name="phoneNo">Phone Number</param>
        /// <param name="listener">Endpoint callback listener to get the reply</param>
        /// <param name="reqParams">Request Parameters</param>
        public void directCallPickup(string phoneNo, EndpointCallbackListener listener, RequestParams reqParams)
        {
            directCallPickupAsync(phoneNo, listener, reqParams);
        }

        ///<summary>
        ///Direct the Call Pickup to the ringing station with the Phone Number dedicated.
        ///</summary> 
        ///<param name="callback">On reply triggers the registered callback.</param>
        ///<returns>RequestHandle delivers upon being resolved the the endpoint's feature status</returns> 
        private Communication.Request.RequestHandle directCallPickupAsync(string phoneNo,
            EndpointCallbackListener listener, Communication.Request.RequestParams reqParams)
        {
            // Both the null check and the empty check throw ArgumentNullException, so callers
            // cannot tell the two cases apart by exception type, only by message.
            if (string.IsNullOrEmpty(phoneNo))
            {
                // The test is repeated here only to choose the message. Null reports "null" and an
                // empty string reports "empty".
                if (phoneNo == null)
                {
                    throw new System.ArgumentNullException("Phone Number must not be null.");
                }
                else
                {
                    throw new System.ArgumentNullException("Phone Number must not be empty.");
                }
            }
            var directPickupReq = new DirectCallPickupRequest();
            // The number is passed through unchanged. Only null and empty are rejected; a
            // whitespace-only number is still sent.
            directPickupReq.phoneNumber = phoneNo;
            return sendEndpointRequest(directPickupReq, listener, reqParams);
        }

        /// <summary>
        /// Call pickup for ringing station within a call pickup group.
        /// </summary>
        public void callPickupGroup()
        {
            callPickupGroup((RequestParams)null);
        }

        /// <summary>
        /// Call pickup for ringing station within a call pickup group.
        /// </summary>
        /// <param name="reqParams">Request Parameters</param>
        public void callPickupGroup(RequestParams reqParams)
        {
            // This blocks until the reply; group pickup takes no arguments besides the request
            // parameters.
            callPickupGroupAsync(null, reqParams).awaitReply();
        }

        /// <summary>
        /// Call pickup for ringing station within a call pickup group.
        /// </summary>
        /// <param name="listener">Endpoint callback listener to get the reply</param>
        /// <param name="reqParams">Request Parameters</param>
        public void callPickupGroup(EndpointCallbackListener listener, RequestParams reqParams)
        {
            callPickupGroupAsync(listener, reqParams);
        }

        ///<summary>
        ///Call pickup for ringing station within a call pickup group.
        ///</summary> 
        ///<param name="callback">On reply triggers the registered callback.</param>
        ///<returns>RequestHandle delivers upon being resolved the the endpoint's feature status</returns> 
        private Communication.Request.RequestHandle callPickupGroupAsync(EndpointCallbackListener listener,
            Communication.Request.RequestParams reqParams)
        {
            var callPickupGroupReq = new CallPickupGroupRequest();

            // Group pickup does not use sendEndpointRequest. Its reply goes through a dedicated
            // CallbackHandler.CallPickupGroup handler, so it is dispatched differently from the
            // generic EndpointCallbackHandler.
            if (listener != null)
            {
                return sendRequest(callPickupGroupReq,
                    new CallbackHandler.CallPickupGroup(listener), reqParams);
            }
            else
            {
                return sendRequest(callPickupGroupReq, reqParams);
            }
        }

        /// <summary>
        /// ODC: Set the Status of a Feature which is supported by Device.
        /// </summary>
        /// <param name="status">Device Feature Status</param>
        public void setDeviceFeature(DeviceFeatureStatus status)
        {
            setDeviceFeature(status, (RequestParams)null);
        }

        /// <summary>
        /// ODC: Set the Status of a Feature which is supported by Device.
        /// </summary>
        /// <param name="status">Device Feature Status</param>
        /// <param name="reqParams">Request Parameters</param>
        public void setDeviceFeature(DeviceFeatureStatus status, RequestParams reqParams)
        {
            // This blocks until the reply; a null status throws before the wait starts.
            setDeviceFeatureAsync(status, null, reqParams).awaitReply();
        }

        /// <summary>
        /// ODC: Set the Status of a Feature which is supported by Device.
        /// </summary>
        /// <param name="status">Device Feature Status</param>
        /// <param name="listener">Endpoint callback listener to get the reply</param>
        /// <param name="reqParams">Request Parameters</param>
        public void setDeviceFeature(DeviceFeatureStatus status, EndpointCallbackListener listener,
            RequestParams reqParams)
        {
            setDeviceFeatureAsync(status, listener, reqParams);
        }

        ///<summary>
        ///ODC: Sets the Status of a Feature which is supported by Device.
        ///Valid Values for status for ODC are: Enum.ON and Enum.OFF only
        ///</summary> 
        ///<param name="callback">On reply triggers the registered callback.</param>
        ///<returns>RequestHandle delivers upon being resolved the the endpoint's feature status</returns> 
        private Communication.Request.RequestHandle setDeviceFeatureAsync(DeviceFeatureStatus status,
            EndpointCallbackListener listener, Communication.Request.RequestParams reqParams)
        {
            // The check happens before any request object is created, so a null status throws
            // without anything being sent.
            if (status == null)
            {
                throw new System.ArgumentNullException("Device Feature Status must not be null.");
            }

            var setDeviceFeatureReq = new SetDeviceFeatureRequest();
            // The API status is converted to the wire form here. According to the summary, only ON
            // and OFF are valid status values for this request.
            setDeviceFeatureReq.feature = DeviceFeatureStatusMapper.mapToODCObject(status);
            return sendEndpointRequest(setDeviceFeatureReq, listener, reqParams);
        }

        /// <summary>
        /// ODC: Request the status of a certain device feature.
        /// </summary>
        /// <param name="feature">Device Feature to be query</param>
        /// <returns>Device Feature Status</returns>
        public DeviceFeatureStatus getDeviceFeature(DeviceFeature feature)
        {
            return getDeviceFeature(feature, (RequestParams)null);
        }

        /// <summary>
        /// ODC: Request the status of a certain device feature.
        /// </summary>
        /// <param name="feature">Device Feature to be query</param>
        /// <param name="reqParams">Request Parameters</param>
        /// <returns>Device Feature Status</returns>
        public DeviceFeatureStatus getDeviceFeature(DeviceFeature feature, RequestParams reqParams)
        {
            // The cast assumes the reply resolved by the handle is a GetDeviceFeatureReply; a
            // reply of any other type makes the cast throw InvalidCastException.
            var featureStatus = (GetDeviceFeatureReply)getDeviceFeatureAsync(feature, null, reqParams).awaitReply();

            return DeviceFeatureStatusMapper.mapToAPIObject(featureStatus.feature);
        }

        /// <summary>
        /// ODC: Request the status of a certain device feature.
        /// </summary>
        /// <param name="feature">Device Feature to be query</param>
        /// <param name="listener">Endpoint callback listener to get the reply</param>
        /// <param name="reqParams">Request Parameters</param>
        public void getDeviceFeature(DeviceFeature feature,
            EndpointCallbackListener listener, RequestParams reqParams)
        {
            getDeviceFeatureAsync(feature, listener, reqParams);
        }

        ///<summary>
        ///ODC: Requests the status of a certain device feature.
        ///ResultParameter = DeviceFeatureStatus
        ///</summary> 
        ///<param name="callback">On reply triggers the registered callback.</param>
        ///<returns>RequestHandle delivers upon being resolved the the endpoint's feature status</returns> 
        private Communication.Request.RequestHandle getDeviceFeatureAsync(DeviceFeature feature,
            EndpointCallbackListener listener, Communication.Request.RequestParams reqParams)
        {
            var getDeviceFeatureReq = new GetDeviceFeatureRequest();
            // The feature is not checked for null here; whatever DeviceFeatureMapper does with its
            // input decides what is sent.
            getDeviceFeatureReq.feature = DeviceFeatureMapper.mapToODCObject(feature);
            return sendEndpointRequest(getDeviceFeatureReq, listener, reqParams);
        }

        /// <summary>
        /// ODC: Requests all device feature status that supported by device.
        /// </summary>
        /// <returns>Array of Device Feature Status</returns>
        public DeviceFeatureStatus[] getDeviceFeatures()
        {
            return getDeviceFeatures((RequestParams)null);
        }

        /// <summary>
        /// ODC: Requests all device feature status that supported by device.
        /// </summary>
        /// <param name="reqParams">Request Parameters</param>
        /// <returns>Array of Device Feature Status</returns>
        public DeviceFeatureStatus[] getDeviceFeatures(RequestParams reqParams)
        {
            // The reply is cast to GetDeviceFeaturesReply; a reply of another type throws
            // InvalidCastException.
            var featuresStatus = (GetDeviceFeaturesReply)getDeviceFeaturesAsync(null, reqParams).awaitReply();

            return DeviceFeatureStatusMapper.mapToAPIObject(featuresStatus.features);
        }

        /// <summary>
        /// ODC: Requests all device feature status that supported by device.
        /// </summary>
        /// <param name="listener">Endpoint callback listener to get the reply</param>
        /// <param name="reqParams">Request Parameters</param>
        public void getDeviceFeatures(EndpointCallbackListener listener, RequestParams reqParams)
        {
            getDeviceFeaturesAsync(listener, reqParams);
        }

        ///<summary>
        ///ODC: Requests all device feature status that supported by device.
        ///ResultParameter = List of all DeviceFeatureStatus
        ///</summary> 
        ///<param name="callback">On reply triggers the registered callback.</param>
        ///<returns>RequestHandle delivers upon being resolved the the endpoint's feature status</returns> 
        private Communication.Request.RequestHandle getDeviceFeaturesAsync(EndpointCallbackListener listener,
            Communication.Request.RequestParams reqParams)
        {
            var getDeviceFeaturesReq = new GetDeviceFeaturesRequest();
            return sendEndpointRequest(getDeviceFeaturesReq, listener, reqParams);
        }

        /// <summary>
        /// ODC2: Request all device feature status that supported by device.
        /// Version 2 of this method request all feature status including 'off' status.
        /// </summary>
        /// <returns>Array of Device Feature Status</returns>
        public DeviceFeatureStatus[] getDeviceFeatures2()
        {
            return getDeviceFeatures2((RequestParams)null);
        }

        /// <summary>
        /// ODC2: Request all device feature status that supported by device.
        /// Version 2 of this method request all feature status including 'off' status.
        /// </summary>
        /// <param name="reqParams">Request Parameters</param>
        /// <returns>Array of Device Feature Status</returns>
        public DeviceFeatureStatus[] getDeviceFeatures2(RequestParams reqParams)
        {
            // The version-2 request must return a GetDeviceFeatures2Reply, not the plain reply
            // type, or the cast fails.
            var featuresStatus = (GetDeviceFeatures2Reply)getDeviceFeatures2Async(null, reqParams).awaitReply();

            return DeviceFeatureStatusMapper.mapToAPIObject(featuresStatus.features);
        }

        /// <summary>
        /// ODC2: Request all device feature status that supported by device.
        /// Version 2 of this method request all feature status including 'off' status.
        /// </summary>
        /// <param name="listener">Endpoint callback listener to get the reply</param>
        /// <param name="reqParams">Request Parameters</param>
        public void getDeviceFeatures2(EndpointCallbackListener listener, RequestParams reqParams)
        {
            getDeviceFeatures2Async(listener, reqParams);
        }

        /// <summary>
        /// ODC2: Request all device feature status that supported by device.
        /// Version 2 of this method request all feature status including 'off' status.
        /// </summary>
        /// <param name="callback">Callback delivers the reply</param>
        /// <returns>Request Handle to Track the Request</returns>
        private Communication.Request.RequestHandle getDeviceFeatures2Async(EndpointCallbackListener listener,
            Communication.Request.RequestParams reqParams)
        {
            var getDevFeat2Req = new GetDeviceFeatures2Request();

            // The version-2 reply has its own handler type, so this request bypasses
            // sendEndpointRequest. Routing it through the generic handler would change how the
            // reply reaches the listener.
            if (listener != null)
            {
                return sendRequest(getDevFeat2Req,
                    new CallbackHandler.GetDeviceFeatures2(listener), reqParams);
            }
            else
            {
                return sendRequest(getDevFeat2Req, reqParams);
            }
        }

        /// <summary>
        /// OCI: Set the Status of the given Call Feature.
        /// </summary>
        /// <param name="status">Call Feature Status</param>
        public void setCallFeature(CallFeatureStatus status)
        {
            setCallFeature(status, (RequestParams)null);
        }

        /// <summary>
        /// OCI: Set the Status of the given Call Feature.
        /// </summary>
        /// <param name="status">Call Feature Status</param>
        /// <param name="reqParams">Request Parameters</param>
        public void setCallFeature(CallFeatureStatus status, RequestParams reqParams)
        {
            setCallFeatureAsync(status, null, reqParams).awaitReply();
        }

        /// <summary>
        /// OCI: Set the Status of the given Call Feature.
        /// </summary>
        /// <param name="status">Call Feature Status</param>
        /// <param name="listener">Endpoint callback listener to get the reply</param>
        /// <param name="reqParms">Request Parameters</param>
        public void setCallFeature(CallFeatureStatus status, EndpointCallbackListener listener, RequestParams reqParams)
        {
            setCallFeatureAsync(status, listener, reqParams);
        }


        ///<summary>
        ///OCI: Sets the Status of the given Call Feature
        ///ResultParameters = none;
        ///RequestResult = FAILED(If sending feature or used Service is not accessible (network busy, mobile off));
        ///</summary> 
        ///<param name="callback">On reply triggers the registered callback.</param>
        ///<returns>RequestHandle delivers upon being resolved the the endpoint's feature status</returns> 
        private Communication.Request.RequestHandle setCallFeatureAsync(CallFeatureStatus status,
            EndpointCallbackListener listener, Communication.Request.RequestParams reqParams)
        {
            // A null status is rejected before the request is created, so nothing is sent.
            if (status == null)
            {
                throw new System.ArgumentNullException("Call Feature Status must not be null.");
            }

            var setCallFeatureReq = new SetCallFeatureRequest();
            setCallFeatureReq.feature = CallFeatureStatusMapper.mapToODCObject(status);
            return sendEndpointRequest(setCallFeatureReq, listener, reqParams);
        }

        /// <summary>
        /// OCI: Request the status of a certain feature.
        /// </summary>
        /// <param name="feature">Call Feature</param>
        /// <returns>Call Feature Status</returns>
        public CallFeatureStatus getCallFeature(CallFeature feature)
        {
            return getCallFeature(feature, (RequestParams)null);
        }

        /// <summary>
        /// OCI: Request the status of a certain feature.
        /// </summary>
        /// <param name="feature">Call Feature</param>
        /// <param name="reqParams">Request Parameters</param>
        /// <returns>Call Feature Status</returns>
        public CallFeatureStatus getCallFeature(CallFeature feature, RequestParams reqParams)
        {
            // The reply is cast to GetCallFeatureReply before its feature is mapped back to the
            // API type.
            var featureStatus = (GetCallFeatureReply)getCallFeatureAsync(feature, null, reqParams).awaitReply();

            return CallFeatureStatusMapper.mapToAPIObject(featureStatus.feature);
        }

        /// <summary>
        /// OCI: Request the status of a certain feature.
        /// </summary>
        /// <param name="feature">Call Feature</param>
        /// <param name="listener">Endpoint callback listener to get the reply</param>
        /// <param name="reqParams">Request Parameters</param>
        public void getCallFeature(CallFeature feature, EndpointCallbackListener listener, RequestParams reqParams)
        {
            getCallFeatureAsync(feature, listener, reqParams);
        }

        ///<summary>
        ///OCI: Request the status of a certain feature.
        ///ResultParameter = CallFeatureStatus
        ///</summary> 
        ///<param name="callback">On reply triggers the registered callback.</param>
        ///<returns>RequestHandle delivers upon being resolved the the endpoint's feature status</returns> 
        private Communication.Request.RequestHandle getCallFeatureAsync(CallFeature feature,
            EndpointCallbackListener listener, Communication.Request.RequestParams reqParams)
        {
            var getCallFeatureReq = new GetCallFeatureRequest();
            // The feature is mapped without a null check, unlike the setter methods in this class.
            getCallFeatureReq.feature = CallFeatureMapper.mapToODCObject(feature);
            return sendEndpointRequest(getCallFeatureReq, listener, reqParams);
        }

        /// <summary>
        /// OCI: Requests all call feature status that supported by device.
        /// </summary>
        /// <returns>Array of Call Feature Status</returns>
        public CallFeatureStatus[] getCallFeatures()
        {
            return getCallFeatures((RequestParams)null);
        }

        /// <summary>
        /// OCI: Requests all call feature status that supported by device.
        /// </summary>
        /// <param name="reqParams">Request Parameters</param>
        /// <returns>Array of Call Feature Status</returns>
        public CallFeatureStatus[] getCallFeatures(RequestParams reqParams)
        {
            var featuresStatus = (GetCallFeaturesReply)getCallFeaturesAsync(null, reqParams).awaitReply();

            return CallFeatureStatusMapper.mapToAPIObject(featuresStatus.features);
        }

        /// <summary>
        /// OCI: Requests all call feature status that supported by device.
        /// </summary>
        /// <param name="listener">Endpoint callback listener to get the reply</param>
        /// <param name="reqParams">Request Parameters</param>
        public void getCallFeatures(EndpointCallbackListener listener, RequestParams reqParams)
        {
            getCallFeaturesAsync(listener, reqParams);
        }

        ///<summary>
        ///OCI: Requests all call feature status that supported by device.
        ///Valid Values for status for OCI are: ON, OFF and NOT_ACCESSIBLE
        ///</summary> 
        ///<param name="callback">On reply triggers the registered callback.</param>
        ///<returns>RequestHandle delivers upon being resolved the the endpoint's feature status</returns> 
        private Communication.Request.RequestHandle getCallFeaturesAsync(EndpointCallbackListener listener,
            Communication.Request.RequestParams reqParams)
        {
            var getCallFeaturesReq = new GetCallFeaturesRequest();
            return sendEndpointRequest(getCallFeaturesReq, listener, reqParams);
        }

        /// <summary>
        /// OCI: Request all call feature status that supported by device.
        /// Version 2 of this method request all feature status including 'notaccessible' status.
        /// </summary>
        /// <returns>Array of Call Feature Status</returns>
        public CallFeatureStatus[] getCallFeatures2()
        {
            return getCallFeatures2((RequestParams)null);
        }

        /// <summary>
        /// OCI: Request all call feature status that supported by device.
        /// Version 2 of this method request all feature status including 'notaccessible' status.
        /// </summary>
        /// <param name="reqParams">Request Parameters</param>
        /// <returns>Array of Call Feature Status</returns>
        public CallFeatureStatus[] getCallFeatures2(RequestParams reqParams)
        {
            // The cast must match the reply type of GetCallFeatures2Request.
            var featuresStatus = (GetCallFeatures2Reply)getCallFeatures2Async(null, reqParams).awaitReply();

            return CallFeatureStatusMapper.mapToAPIObject(featuresStatus.features);
        }

        /// <summary>
        /// OCI: Request all call feature status that supported by device.
        /// Version 2 of this method request all feature status including 'notaccessible' status.
        /// </summary>
        /// <param name="listener">Endpoint callback listener to get the reply</param>
        /// <param name="reqParams">Request Parameters</param>
        public void getCallFeatures2(EndpointCallbackListener listener, RequestParams reqParams)
        {
            getCallFeatures2Async(listener, reqParams);
        }

        /// <summary>
        /// OCI: Request all call feature status that supported by device.
        /// Version 2 of this method request all feature status including 'notaccessible' status.
        /// </summary>
        /// <param name="callback">Callback delivers the reply</param>
        /// <returns>Request Handle to Track the Request</returns>
        private Communication.Request.RequestHandle getCallFeatures2Async(EndpointCallbackListener listener,
            Communication.Request.RequestParams reqParams)
        {
            var getCallFeatures2Req = new GetCallFeatures2Request();

            // As with the other version-2 requests, the reply is dispatched through the dedicated
            // CallbackHandler.GetCallFeatures2 rather than the generic endpoint handler.
            if (listener != null)
            {
                return sendRequest(getCallFeatures2Req,
                    new CallbackHandler.GetCallFeatures2(listener), reqParams);
            }
            else
            {
                return sendRequest(getCallFeatures2Req, reqParams);
            }
        }

        /// <summary>
        /// ODC: Requests all device capability status that supported by device.
        /// </summary>
        /// <returns>Array of Device Capability Status</returns>
        public DeviceCapabilityStatus[] getDeviceCapabilities()
        {
            return getDeviceCapabilities((RequestParams)null);
        }

        /// <summary>
        /// ODC: Requests all device capability status that supported by device.
        /// </summary>
        /// <param name="reqParams">Request Parameters</param>
        /// <returns>Array of Device Capability Status</returns>
        public DeviceCapabilityStatus[] getDeviceCapabilities(RequestParams reqParams)
        {
            // The reply is cast to GetDeviceCapabilitiesReply before its capabilities are mapped.
            var capabilitiesStatus =
                (GetDeviceCapabilitiesReply)getDeviceCapabilitiesAsync(null, reqParams).awaitReply();

            return DeviceCapabilityStatusMapper.mapToAPIObject(capabilitiesStatus.capabilities);
        }

        /// <summary>
        /// ODC: Requests all device capability status that supported by device.
        /// </summary>
        /// <param name="listener">Endpoint callback listener to get the reply</param>
        /// <param name="reqParams">Request Parameters</param>
        public void getDeviceCapabilities(EndpointCallbackListener listener, RequestParams reqParams)
        {
            getDeviceCapabilitiesAsync(listener, reqParams);
        }

        ///<summary>
        ///ODC: Requests all device capability status that supported by device.
        ///ResultParameter = all available DeviceCapabilityStatus
        ///</summary> 
        ///<param name="callback">On reply triggers the registered callback.</param>
        ///<returns>RequestHandle delivers upon being resolved the the endpoint's feature status</returns> 
        private Communication.Request.RequestHandle getDeviceCapabilitiesAsync(EndpointCallbackListener listener,
            Communication.Request.RequestParams reqParams)
        {
            var getCapabilitiesReq = new GetDeviceCapabilitiesRequest();
            return sendEndpointRequest(getCapabilitiesReq, listener, reqParams);
        }

        /// <summary>
        /// ODC2: Request all device capability status that supported by device.
        /// Version 2 of this method request ALL capability including 'notaccessible' status.
        /// </summary>
        /// <returns>Array of Device Capability Status</returns>
        public DeviceCapabilityStatus[] getDeviceCapabilities2()
        {
            return getDeviceCapabilities2((RequestParams)null);
        }

        /// <summary>
        /// ODC2: Request all device capability status that supported by device.
        /// Version 2 of this method request ALL capability including 'notaccessible' status.
        /// </summary>
        /// <param name="reqParams">Request Parameters</param>
        /// <returns>Array of Device Capability Status</returns>
        public DeviceCapabilityStatus[] getDeviceCapabilities2(RequestParams reqParams)
        {
            var capabilitiesStatus =
                (GetDeviceCapabilities2Reply)getDeviceCapabilities2Async(null, reqParams).awaitReply();

            return DeviceCapabilityStatusMapper.mapToAPIObject(capabilitiesStatus.capabilities);
        }

        /// <summary>
        /// ODC2: Request all device capability status that supported by device.
        /// Version 2 of this method request ALL capability including 'notaccessible' status.
        /// </summary>
        /// <param name="listener">Endpoint callback listener to get the reply</param>
        /// <param name="reqParams">Request Parameters</param>
        public void getDeviceCapabilities2(EndpointCallbackListener listener, RequestParams reqParams)
        {
            getDeviceCapabilities2Async(listener, reqParams);
        }

        /// <summary>
        /// ODC2: Request all device capability status that supported by device.
        /// Version 2 of this method request ALL capability including 'notaccessible' status.
        /// </summary>
        /// <param name="callback">Callback delivers the reply</param>
        /// <returns>Request Handle to Track the Request</returns>
        private Communication.Request.RequestHandle getDeviceCapabilities2Async(EndpointCallbackListener listener,
            Communication.Request.RequestParams reqParams)
        {
            var getDevCap2Req = new GetDeviceCapabilities2Request();

            // This version-2 request is given its dedicated CallbackHandler.GetDeviceCapabilities2
            // handler instead of going through sendEndpointRequest.
            if (listener != null)
            {
                return sendRequest(getDevCap2Req,
                    new CallbackHandler.GetDeviceCapabilities2(listener), reqParams);
            }
            else
            {
                return sendRequest(getDevCap2Req, reqParams);
            }
        }

        /// <summary>
        /// OCI: Requests all call capability status that supported by device.
        /// </summary>
        /// <returns>Array of Call Capability Status</returns>
        public CallCapabilityStatus[] getCallCapabilities()
        {
            return getCallCapabilities((RequestParams)null);
        }

        /// <summary>
        /// OCI: Requests all call capability status that supported by device.
        /// </summary>
        /// <param name="reqParams">Request Parameters</param>
        /// <returns>Array of Call Capability Status</returns>
        public CallCapabilityStatus[] getCallCapabilities(RequestParams reqParams)
        {
            // The call capability query replies with GetCallCapabilityStatusReply, named after the
            // request rather than following the "Capabilities" pattern.
            var capabilitiesStatus =
                (GetCallCapabilityStatusReply)getCallCapabilitiesAsync(null, reqParams).awaitReply();

            return CallCapabilityStatusMapper.mapToAPIObject(capabilitiesStatus.capabilities);
        }

        /// <summary>
        /// OCI: Requests all call capability status that supported by device.
        /// </summary>
        /// <param name="listener">Endpoint callback listener to get the reply</param>
        /// <param name="reqParams">Request Parameters</param>
        public void getCallCapabilities(EndpointCallbackListener listener, RequestParams reqParams)
        {
            getCallCapabilitiesAsync(listener, reqParams);
        }

        ///<summary>
        ///OCI: Requests all call capability status that supported by device.
        ///ResultParameter = all available CallCapabilityStatus
        ///</summary> 
        ///<param name="callback">On reply triggers the registered callback.</param>
        ///<returns>RequestHandle delivers upon being resolved the the endpoint's feature status</returns> 
        private Communication.Request.RequestHandle getCallCapabilitiesAsync(EndpointCallbackListener listener,
            Communication.Request.RequestParams reqParams)
        {
            var getCallCapsReq = new GetCallCapabilityStatusRequest();
            return sendEndpointRequest(getCallCapsReq, listener, reqParams);
        }

        /// <summary>
        /// OCI: Request all call capability status that supported by device.
        /// Version 2 of this method request ALL capability including 'notaccessible' status.
        /// </summary>
        /// <returns>Array of Call Capability Status</returns>
        public CallCapabilityStatus[] getCallCapabilities2()
        {
            return getCallCapabilities2((RequestParams)null);
        }

        /// <summary>
        /// OCI: Request all call capability status that supported by device.
        /// Version 2 of this method request ALL capability including 'notaccessible' status.
        /// </summary>
        /// <param name="reqParams">Request Parameters</param>
        /// <returns>Array of Call Capability Status</returns>
        public CallCapabilityStatus[] getCallCapabilities2(RequestParams reqParams)
        {
            // The cast must match the version-2 reply type, GetCallCapabilities2Reply.
            var capabilitiesStatus =
                (GetCallCapabilities2Reply)getCallCapabilities2Async(null, reqParams).awaitReply();

            return CallCapabilityStatusMapper.mapToAPIObject(capabilitiesStatus.capabilities);
        }

        /// <summary>
        /// OCI: Request all call capability status that supported by device.
        /// Version 2 of this method request ALL capability including 'notaccessible' status.
        /// </summary>
        /// <param name="listener">Endpoint callback listener to get the reply</param>
        /// <param name="reqParams">Request Parameters</param>
        public void getCallCapabilities2(EndpointCallbackListener listener, RequestParams reqParams)
        {
            getCallCapabilities2Async(listener, reqParams);
        }

        /// <summary>
        /// OCI: Request all call capability status that supported by device.
        /// Version 2 of this method request ALL capability including 'notaccessible' status.
        /// </summary>
        /// <param name="callback">Callback delivers the reply</param>
        /// <returns>Request Handle to Track the Request</returns>
        private Communication.Request.RequestHandle getCallCapabilities2Async(EndpointCallbackListener listener,
            Communication.Request.RequestParams reqParams)
        {
            var getCallCap2Req = new GetCallCapabilities2Request();

            // This version-2 request is given its dedicated CallbackHandler.GetCallCapabilities2
            // handler instead of going through sendEndpointRequest.
            if (listener != null)
            {
                return sendRequest(getCallCap2Req,
                    new CallbackHandler.GetCallCapabilities2(listener), reqParams);
            }
            else
            {
                return sendRequest(getCallCap2Req, reqParams);
            }
        }

        /// <summary>
        /// OCI: Set the volume of an audio channel.
        /// </summary>
        /// <param name="volume">Volume</param>
        public void setAudioChannelVolume(Volume volume)
        {
            setAudioChannelVolume(volume, (RequestParams)null);
        }

        /// <summary>
        /// OCI: Set the volume of an audio channel.
        /// </summary>
        /// <param name="volume">Volume</param>
        /// <param name="reqParams">Request Parameters</param>
        public void setAudioChannelVolume(Volume volume, RequestParams reqParams)
        {
            setAudioChannelVolumeAsync(volume, null, reqParams).awaitReply();
        }

        /// <summary>
        /// OCI: Set the volume of an audio channel.
        /// </summary>
        /// <param name="volume">Volume</param>
        /// <param name="listener">Endpoint callback listener to get the reply</param>
        /// <param name="reqParams">Request Parameters</param>
        public void setAudioChannelVolume(Volume volume, EndpointCallbackListener listener, RequestParams reqParams)
        {
            setAudioChannelVolumeAsync(volume, listener, reqParams);
        }

        /// <summary>
        /// OCI: Set the volume of an audio channel.
        /// </summary>
        /// <param name="volume">Volume</param>
        /// <param name="listener">Endpoint callback listener to get the reply</param>
        /// <returns>Request Handle to Track the Request</returns>
        private Communication.Request.RequestHandle setAudioChannelVolumeAsync(Volume volume,
            EndpointCallbackListener listener, Communication.Request.RequestParams reqParams)
        {
            // A null volume is rejected before mapping, so VolumeMapper never receives null from
            // this path.
            if (volume == null)
            {
                throw new System.ArgumentNullException("Volume must not be null.");
            }

            var setAudioChannelVolumeReq = new SetAudioChannelVolumeRequest();
            setAudioChannelVolumeReq.volume = VolumeMapper.mapToODCObject(volume);
            return sendEndpointRequest(setAudioChannelVolumeReq, listener, reqParams);
        }

        /// <summary>
        /// OCI: Request an Audio Channel from Device
        /// </summary>
        /// <param name="channel">Channel</param>
        /// <returns>Volume</returns>
        public Volume getAudioChannelVolume(AudioChannel channel)
        {
            return getAudioChannelVolume(channel, (RequestParams)null);
        }

        /// <summary>
        /// OCI: Request an Audio Channel from Device
        /// </summary>
        /// <param name="channel">Channel</param>
        /// <param name="reqParams">Request Parameters</param>
        /// <returns>Volume</returns>
        public Volume getAudioChannelVolume(AudioChannel channel, RequestParams reqParams)
        {
            // The reply is cast to GetAudioChannelVolumeReply; its volume field is then mapped
            // back to the API type.
            var reply = (GetAudioChannelVolumeReply)getAudioChannelVolumeAsync(channel, null, reqParams).awaitReply();

            return VolumeMapper.mapToAPIObject(reply.volume);
        }

        /// <summary>
        /// OCI: Request an Audio Channel from Device
        /// </summary>
        /// <param name="channel">Channel</param>
        /// <param name="listener">Endpoint callback listener to get the reply</param>
        public void getAudioChannelVolume(AudioChannel channel, EndpointCallbackListener listener,
            RequestParams reqParams)
        {
            getAudioChannelVolumeAsync(channel, listener, reqParams);
        }

        /// <summary>
        /// OCI: Request an Audio Channel from Device
        /// </summary>
        /// <param name="channel">Channel</param>
        /// <param name="listener">Endpoint callback listener to get the reply</param>
        /// <returns>Request Handle to Track the Request</returns>
        private Communication.Request.RequestHandle getAudioChannelVolumeAsync(AudioChannel channel,
            EndpointCallbackListener listener, Communication.Request.RequestParams reqParams)
        {
            var getChannelVolumeReq = new GetAudioChannelVolumeRequest();
            // The channel is mapped without a null check, unlike setAudioChannelVolume.
            getChannelVolumeReq.audioChannel = AudioChannelMapper.mapToODCObject(channel);
            return sendEndpointRequest(getChannelVolumeReq, listener, reqParams);
        }

        /// <summary>
        /// OCI: Request all audio channels from Device
        /// </summary>
        /// <returns>Array of Volume</returns>
        public Volume[] getAudioChannels()
        {
            return getAudioChannels((RequestParams)null);
        }

        /// <summary>
        /// OCI: Request all audio channels from Device
        /// </summary>
        /// <param name="reqParams">Request Parameters</param>
        /// <returns>Array of Volume</returns>
        public Volume[] getAudioChannels(RequestParams reqParams)
        {
            // The reply carries a volumes array, which is mapped element by element to API Volume
            // objects.
            var reply = (GetAudioChannelsReply)getAudioChannelsAsync(null, reqParams).awaitReply();

            return VolumeMapper.mapToAPIObject(reply.volumes);
        }

        /// <summary>
        /// OCI: Request all audio channels from Device
        /// </summary>
        /// <param name="listener">Endpoint callback listener to get the reply</param>
        /// <param name="reqParams">Request Parameters</param>
        public void getAudioChannels(EndpointCallbackListener listener, RequestParams reqParams)
        {
            getAudioChannelsAsync(listener, reqParams);
        }

        /// <summary>
        /// OCI: Request all audio channels from Device
        /// </summary>
        /// <param name="listener">Endpoint callback listener to get the reply</param>
        /// <returns>Request Handle to Track the Request</returns>
        private Communication.Request.RequestHandle getAudioChannelsAsync(EndpointCallbackListener listener,
            Communication.Request.RequestParams reqParams)
        {
            var getAudioChannelsReq = new GetAudioChannelsRequest();
            return sendEndpointRequest(getAudioChannelsReq, listener, reqParams);
        }

        /// <summary>
        /// Add Listener for the endpoint
        /// </summary>
        /// <param name="listener">Endpoint listener to be registered which gets notified from events</param>
        public void addEndpointEventListener(EndpointEventListener listener)
        {
            if (listener == null)
            {
                throw new System.ArgumentNullException("Endpoint Listener must not be null.");
            }

            //Set the Listener and subscribe for Events 
            this.listener = listener;
            // Each call replaces both the listener and the subscription. Calling it twice
            // overwrites the earlier subscription reference, so only the latest one can later be
            // unsubscribed.
            subscription = subscribe(typeof(EndpointEvent), this);
        }

        /// <summary>
        /// Remove the Endpoint Listener
        /// </summary>
        /// <param name="listener">Endpoint listener to be removed</param>
        public void removeEndpointEventListener(EndpointEventListener listener)
        {
            if (listener == null)
            {
                throw new System.ArgumentNullException("Endpoint Listener must not be null.");
            }

            //Reset the Listener and unsubscribe for Event
            this.listener = null;
            // The subscription field stays null until addEndpointEventListener has run. Removing
            // before any add therefore skips unsubscribe and only clears the listener.
            if (subscription != null)
            {
                // The subscription field is not reset after unsubscribing, so a later remove call
                // passes the same subscription to unsubscribe a second time.
                unsubscribe(subscription);
            }
        }

        /// <summary>
        /// Implement the interface EventHandler
        /// </summary>
        /// <param name="evt">ODC Event</param>
        public void handleEvent(Event evt)
        {
            // Events are dropped silently while no listener is set. This includes the window after
            // removeEndpointEventListener clears the field, since an event may still be delivered
            // before unsubscribing takes effect.
            if (listener != null)
            {
                //ODC: onDeviceFeatureStatusChanged
                if (evt is DeviceFeatureStatusChangedEvent odcDevFeatStatusChangedEvt)
                {
                    // The mapped feature status goes to the listener on the thread that calls
                    // handleEvent.
                    listener.onDeviceFeatureStatusChanged(
                        DeviceFeatureStatusMapper.mapToAPIObject(odcDevFeatStatusChangedEvt.feature));
                }

                //ODC: onDeviceCapabilitiesChanged
                else if (evt is DeviceCapabilitiesChangedEvent odcDevCapChangedEvt)
                {
                    listener.onDeviceCapabilitiesChanged(
                        DeviceCapabilityStatusMapper.mapToAPIObject(odcDevCapChangedEvt.capabilities));
                }   
                
                //ODC: onCallFeatureStatusChanged
                else if (evt is CallFeatureStatusChangedEvent odcCallFeatureStatusChangedEvt)
                {
                    listener.onCallFeatureStatusChanged(
                        CallFeatureStatusMapper.mapToAPIObject(odcCallFeatureStatusChangedEvt.feature));
                }

                //ODC: onCallCapabilitiesChanged
                else if (evt is CallCapabilityStatusChangedEvent odcCallCapChangedEvt)
                {
                    listener.onCallCapabilitiesChanged(
                        CallCapabilityStatusMapper.mapToAPIObject(odcCallCapChangedEvt.capabilities));
                }     
                
                //ODC: onAudioChannelVolumeChanged
                else if (evt is AudioChannelVolumeChangedEvent odcAudioChannelVolumeChangedEvt)
                {
                    listener.onAudioChannelVolumeChanged(
                        VolumeMapper.mapToAPIObject(odcAudioChannelVolumeChangedEvt.volume));
                }

                //ODC: onAudioChannelAdded
                else if (evt is AudioChannelAddedEvent odcAudioChannelAddedEvt)
                {
                    listener.onAudioChannelAdded(
                        VolumeMapper.mapToAPIObject(odcAudioChannelAddedEvt.volume));
                }

                //ODC: onAudioChannelDeleted
                else if (evt is AudioChannelDeletedEvent odcAudioChannelDeletedEvt)
                {
                    listener.onAudioChannelDeleted(
                        VolumeMapper.mapToAPIObject(odcAudioChannelDeletedEvt.volume));
                }     
                
                //ODC: onCallCapabilitiesChanged
                else if (evt is CallCapabilityStatus2ChangedEvent odcCallCap2ChangedEvt)
                {
                    listener.onCallCapabilitiesChanged(
                        CallCapabilityStatusMapper.mapToAPIObject(odcCallCap2ChangedEvt.capabilities));
                }     
                
                //ODC: onCallFeatureStatusChanged
                else if (evt is CallFeatureStatus2ChangedEvent odcCallFeatureStatus2ChangedEvt)
                {
                    listener.onCallFeatureStatusChanged(
                        CallFeatureStatusMapper.mapToAPIObject(odcCallFeatureStatus2ChangedEvt.feature));
                }

                //ODC: onCallInformation
                else if (evt is CallInformationEvent odcCallInfEvt)
                {
                    // Call information is the only event whose payload is built from several
                    // fields: the cause plus the called and calling party are passed separately to
                    // the mapper rather than as one object.
                    listener.onCallInformation(
                        CallInformationMapper.map(odcCallInfEvt.cause,
                            odcCallInfEvt.calledParty, odcCallInfEvt.callingParty));
                }    

                else
                {
                    // Any event type not matched above is only logged as a warning and never
                    // reaches the listener. A new endpoint event type needs its own branch here to
                    // be passed on.
                    log.warning("Received unknown Event: " + evt.ToString());
                }
            }
        }

        /// <summary>
        /// Get Endpoint Event Class Type for subscription
        /// </summary>
        /// <returns>EndpointEvent Type</returns>
        protected override System.Type getEventGroupType()
        {
            // This must name the same event group that addEndpointEventListener subscribes to, so
            // both places refer to EndpointEvent.
            return typeof(EndpointEvent);
        }

        /// <summary>
        /// Sends the request and checks if callback listener required
        /// </summary>
        /// <param name="req">Request Object</param>
        /// <param name="reqParams">Request parameters</param>
        /// <returns>Request Handle to track</returns>
        private Communication.Request.RequestHandle sendEndpointRequest(Request req,
            EndpointCallbackListener listener, Communication.Request.RequestParams reqParams)
        {
            // This is the shared way to send a request. With a listener, the reply goes through an
            // EndpointCallbackHandler and the returned handle is not awaited. Without one, the
            // caller is expected to call awaitReply on the handle.
            if (listener != null)
            {
                return sendRequest(req, new EndpointCallbackHandler(listener), reqParams);
            }
            else
            {
                return sendRequest(req, reqParams);
            }
        }

        /// <summary>
        /// Logger
        /// </summary>
        private static PridaLor.Logger.LogDispatcher log = PridaLor.Logger.LogDispatcher.Instance;
    }
}
