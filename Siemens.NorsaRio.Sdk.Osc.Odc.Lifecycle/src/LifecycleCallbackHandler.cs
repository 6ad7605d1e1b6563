/*
 * Turns asynchronous lifecycle replies into calls on a LifecycleCallbackListener. onResult tests
 * the reply against each known reply type in sequence and converts the payload with the matching
 * mapper or inline. It then passes the result and the caller's context to the matching listener
 * method, returning at the first match.
 */
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Lifecycle
{
    internal sealed class LifecycleCallbackHandler : AbstractCallbackHandler
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;

        internal LifecycleCallbackHandler(LifecycleCallbackListener listener) : base(listener)
        {
        }

        public sealed override void onResult(ExecutionResult result, Reply reply, object context)
        {
            log.debug("Received LifecycleCallbackHandler");
            // The base class stores the listener given to the constructor; the constructor's
            // parameter type makes this cast hold for that listener.
            LifecycleCallbackListener listener = (LifecycleCallbackListener)this.listener;
            GetComponentInfoReply getComponentInfoReply = reply as GetComponentInfoReply;
            if (getComponentInfoReply != null)
            {
                // ComponentInfoMapper turns a null componentInfos array into an empty one, so the
                // listener gets an array here.
                listener.onGetComponentInfo(result, ComponentInfoMapper.mapToAPIObject(getComponentInfoReply.componentInfos), context);
                return;
            }

            GetIndicatorReply getIndicatorReply = reply as GetIndicatorReply;
            if (getIndicatorReply != null)
            {
                listener.onGetIndicatorInfo(result, IndicatorInfoMapper.mapToAPIObject(getIndicatorReply.indicators),
                    context);
                return;
            }

            // This reply carries no data, so only the result and context are forwarded.
            if (reply is ShowMessageWindowReply)
            {
                listener.onShowMessageWindow(result, context);
                return;
            }

            GetSWUpdateInfoReply getSWUpdateInfoReply = reply as GetSWUpdateInfoReply;
            if (getSWUpdateInfoReply != null)
            {
                // Unlike the array mappers, SWUpdateInfoMapper returns null for a null payload, so
                // the listener may receive null here.
                listener.onGetSWUpdateInfo(result, SWUpdateInfoMapper.mapToAPIObject(getSWUpdateInfoReply.swUpdateInfo),
                    context);
                return;
            }

            GetClientsConnectedReply clientsConnectedReply = reply as GetClientsConnectedReply;
            if (clientsConnectedReply != null)
            {
                listener.onGetClientsConnected(result, clientsConnectedReply.count, context);
                return;
            }

            GetLimitedModeServiceStatusReply limitedModeStatusReply = reply as GetLimitedModeServiceStatusReply;
            if (limitedModeStatusReply != null)
            {
                // The connected flag becomes REACHABLE when true and UNREACHABLE when false.
                LimitedModeStatus status = limitedModeStatusReply.connected
                    ? LimitedModeStatus.REACHABLE
                    : LimitedModeStatus.UNREACHABLE;
                log.debug("Received onGetLimitedModeServiceStatus reply object.");
                listener.onGetLimitedModeServiceStatus(result, status, context);
                return;
            }

            GetWebClientAddressReply webClientAddressReply = reply as GetWebClientAddressReply;
            if (webClientAddressReply != null)
            {
                // The URL and auth id from the reply are wrapped into one WebClientAddressInfo.
                WebClientAddressInfo webClientAddressInfo = new WebClientAddressInfo(webClientAddressReply.url, webClientAddressReply.authId);
                log.debug("Received onGetWebClientAddress reply object.");
                listener.onGetWebClientAddress(result, webClientAddressInfo, context);
                return;
            }

            // No listener method is called for an unrecognised reply; the handler logs it and
            // drops its listener reference.
            log.error("Received an unknown reply object.");
            this.listener = null;
        }
    }
}
