/*
 * Exception type with three constructors, each forwarding whatever message and inner exception it
 * receives unchanged to the base Exception constructor.
 */
using System;

namespace Siemens.NorsaRio.Office.Common
{
    public class NoOSCServerConnectionException : Exception
    {

        public NoOSCServerConnectionException()
        {
        }

        public NoOSCServerConnectionException(string message) : base(message)
        {
        }
        public NoOSCServerConnectionException(string message, Exception inner) : base(message, inner)
        {
        }
    }
}
