/*
 * Declares the BCom operations: setting or deleting the connection event filter, and adding or
 * removing BComEventListener objects. Each filter operation has three overloads, which differ only
 * in whether RequestParams and a BComCallbackListener are passed. BComCallbackListener declares a
 * matching result method for each of the two filter operations.
 */
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.BCom
{
    public interface BComDelegate
    {
        void setConnectionEventFilter(ConnectionEventType[] types);
        void setConnectionEventFilter(ConnectionEventType[] types, RequestParams reqParams);
        void setConnectionEventFilter(ConnectionEventType[] types, BComCallbackListener listener, RequestParams reqParams);

        void deleteConnectionEventFilter();
        void deleteConnectionEventFilter(RequestParams reqParams);
        void deleteConnectionEventFilter(BComCallbackListener listener, RequestParams reqParams);
        void addBComEventListener(BComEventListener listener);
        void removeBComEventListener(BComEventListener listener);
    }
}
