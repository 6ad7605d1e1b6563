using System;

namespace Siemens.PridaLorFusion.Lync.UIControl {
    /// <summary>
    /// Thrown when the Lync tab window cannot be set up, e.g. when no applet address can be found.
    /// </summary>
    public class LyncControlException : Exception {
        public LyncControlException(string message) : base(message) {
        }
    }
}
