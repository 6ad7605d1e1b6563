/*
 * Declares the app-share delegate's exception type as a subclass of SDKException, whose
 * constructors hand their message and inner exception straight to the base.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.AppShare
{
    public class AppShareDelegateException: SDKException
    {
        public AppShareDelegateException(){}
        public AppShareDelegateException(string message): base(message){}
        public AppShareDelegateException(string message, Exception inner): base(message, inner){}
    }
}
