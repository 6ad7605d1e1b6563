/*
 * Declares an Exception subclass that adds no state of its own, passing any message and inner
 * exception to the base.
 */
using System;

namespace Siemens.NorsaRio.Office.Conference {
    public class JoinConferenceException : Exception {
        public JoinConferenceException() {}
        public JoinConferenceException(string message) : base(message) {}
        public JoinConferenceException(string message, Exception inner) : base(message, inner) {}
    }
}
