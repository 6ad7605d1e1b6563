/*
 * Declares the app-share operation as createSession overloads. Each takes an address, and some
 * also take request parameters, a listener to call back and an address type.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.AppShare
{
    public interface AppShareDelegate
    {
        void createSession(String address);
        void createSession(String address, RequestParams reqParams);
        void createSession(String address, AppShareCallbackListener listener, RequestParams reqParams);
        void createSession(String address, String addressType, AppShareCallbackListener listener, RequestParams reqParams);
    }
}
