/*
 * Declares an exception type derived from SDKException; each constructor forwards its optional
 * message and inner exception unchanged to the matching base constructor.
 */
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Journal
{
    public class JournalDelegateException : SDKException
    {
        public JournalDelegateException()
        {
        }

        public JournalDelegateException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Passing the causing exception as inner keeps its stack trace reachable.
        /// </summary>
        public JournalDelegateException(string message, System.Exception inner)
            : base(message, inner)
        {
        }
    }
}
