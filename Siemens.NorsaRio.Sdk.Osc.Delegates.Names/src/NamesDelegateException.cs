/*
 * Exception for names delegate failures, derived from SDKException, with the usual empty,
 * message-only and message-with-inner-cause constructors.
 */
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Names
{
    
    public class NamesDelegateException: SDKException
    {
        public NamesDelegateException(){}
        
        public NamesDelegateException(string message): base (message){}
        
        public NamesDelegateException(string message, Exception inner): base(message, inner){}
    }
}
