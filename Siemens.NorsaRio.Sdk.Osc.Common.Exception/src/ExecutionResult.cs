using System;

namespace Siemens.NorsaRio.Sdk.Osc.Common.Exception
{
    /// <summary>
    /// Represents the result of a remote call to server,
    /// which may contain additional an <see cref="SDKException"/>.
    /// This class is meant to be used for returning objects
    /// instead of throwing exceptions.
    /// </summary>
    public sealed class ExecutionResult
    {
        /// <summary>
        /// The two fields are set only by the constructors, so success is false exactly when a
        /// cause was passed in, even if that cause is null.
        /// </summary>
        private bool success;
        private SDKException cause;

        /// <summary>
        /// Crates an ExecutionResult indicating a successful execution
        /// without an exception (AKA cause).
        /// </summary>
        public ExecutionResult()
        {
            this.success = true;
            this.cause = null;
        }

        /// <summary>
        /// Creates an ExecutionResult indicating a not successful execution
        /// and an <see cref="SDKException"/> describing the cause.
        /// </summary>
        public ExecutionResult(SDKException ex)
        {
            this.success = false;
            this.cause = ex;
        }

        /// <summary>
        /// Indicates whether this execution was successful.
        /// </summary>
        /// <returns>success indicator</returns>
        public bool isSuccessful()
        {
            return success;
        }

        /// <summary>
        /// Returns the cause of an unsuccessful execution.
        /// </summary>
        /// <returns>unsuccessful</returns>
        public SDKException getCause()
        {
            return cause;
        }

        /// <summary>
        /// Returns a string representation of this object.
        /// </summary>
        /// <returns>string representation</returns>
        public override string ToString()
        {
            // An empty string keeps the cause attribute present when there is no cause.
            string causeAsString = "";
            if (cause != null)
            {
                causeAsString = cause.ToString();              
            }
            // For a failure this gives, for example, <ExecutionResult success="False"
            // cause="SDKException(text)" /ExecutionResult> followed by a newline.
            return "<ExecutionResult success=\"" + success + "\" cause=\"" + causeAsString + "\" /ExecutionResult>\n";
        }
        

    }
}
