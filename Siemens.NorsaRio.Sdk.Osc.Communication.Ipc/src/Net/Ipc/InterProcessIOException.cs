using System;
using System.Runtime.Serialization;

namespace Siemens.Net.Ipc
{
    /// <summary>
    /// Thrown by the pipe connections when a pipe cannot be created, connected, read or written.
    /// ErrorCode carries the Win32 pipe error the callers test for: 109 (ERROR_BROKEN_PIPE) when
    /// the other end has closed the pipe, 232 (ERROR_NO_DATA) when the pipe is being closed while
    /// writing, 2 (ERROR_FILE_NOT_FOUND) when no server pipe of that name exists.
    /// </summary>
    [Serializable]
    public class InterProcessIOException : Exception
    {
        public const int ERROR_FILE_NOT_FOUND = 2;
        public const int ERROR_BROKEN_PIPE = 109;
        public const int ERROR_NO_DATA = 232;

        private int errorCode;

        public InterProcessIOException(string message)
            : base(message)
        {
        }

        public InterProcessIOException(string message, int errorCode)
            : base(message)
        {
            this.errorCode = errorCode;
        }

        public InterProcessIOException(string message, int errorCode, Exception inner)
            : base(message, inner)
        {
            this.errorCode = errorCode;
        }

        protected InterProcessIOException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            this.errorCode = info.GetInt32("ErrorCode");
        }

        /// <summary>
        /// The pipe error code, 0 when none applies.
        /// </summary>
        public int ErrorCode
        {
            get { return this.errorCode; }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("ErrorCode", this.errorCode);
        }
    }
}
