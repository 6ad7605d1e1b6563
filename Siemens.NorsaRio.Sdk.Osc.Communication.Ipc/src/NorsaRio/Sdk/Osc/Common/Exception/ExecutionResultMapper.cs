/*
 * Turns a remote-control Reply into an ExecutionResult by rebuilding the exception the other side
 * reported, loading its type by name through reflection. mapToAPIObject treats a reply with no
 * exceptionOccured as success. Otherwise it passes the reported type and message to
 * createExceptionFromReply, which RequestHandleImpl also calls directly.
 */
using System;
using Siemens.OptiClient.RemoteControlObjects;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Common.Exception
{
	public sealed class ExecutionResultMapper
	{
        private ExecutionResultMapper()
		{} //Private constructor to prevent instantiation

		public static ExecutionResultMapper getInstance() {
			return INSTANCE;
		}

		public ExecutionResult mapToAPIObject(Reply reply) {
			ExecutionResult execResults;
			// reply must not be null, and only the presence of exceptionOccured decides the
			// outcome.
			if (reply.exceptionOccured == null) {
				execResults = new ExecutionResult();
			}
			else {
				execResults = new ExecutionResult(createExceptionFromReply(reply.exceptionOccured.type, reply.exceptionOccured.message));
			}
			return execResults;
		}

		public SDKException createExceptionFromReply(String fullQualifiedExceptionName, String exceptionMessage) {
			SDKException ex;
			if (fullQualifiedExceptionName != null) {
                // The namespace before the last dot is used as the assembly name, so
                // "A.B.FooException" loads assembly "A.B"; a name with no dot is used whole.
                int index = fullQualifiedExceptionName.LastIndexOf(".");
                string assemblyStr = index >= 0 ? fullQualifiedExceptionName.Substring(0, index) : fullQualifiedExceptionName;
				try {
                    // GetType is called with throwOnError and ignoreCase both true, so a missing
                    // type throws here and lands in the catch below instead of returning null.
                    Type exceptionType = System.Reflection.Assembly.Load(assemblyStr).GetType(fullQualifiedExceptionName, true, true);
                    if (!typeof(SDKException).IsAssignableFrom(exceptionType)) {
                        throw new InvalidCastException("Type \"" + exceptionType.FullName + "\" is not an SDKException");
                    }
                    // This needs a constructor that takes the message string as its single
                    // argument; if there is none, activation fails and the generic SDKException
                    // below is used.
                    ex = (SDKException)Activator.CreateInstance(exceptionType,
                                        System.Reflection.BindingFlags.Default, null, new object[] { exceptionMessage },
                                        null);
                }
				catch(System.Exception exc) {
					String unknownExceptionMessage = "Received Reply with unknown Exception =\"" + fullQualifiedExceptionName + "\" , Message=\"" + exceptionMessage + "\"";
					// Any failure in loading, the type check or construction yields a plain
					// SDKException that carries the reported name and message and wraps the
					// original error.
					ex = new SDKException(unknownExceptionMessage, exc);
                    LogDispatcher.Instance.warning("Received exception='{0}' when creating ExecutionResult, Cause='{1}'", new object[] { exc.Message, unknownExceptionMessage });
                    LogDispatcher.Instance.warning("{0}", new object[] { exc });
                }
			}
			else {
				String missingExceptionMessage = "Received Reply with missing Exception Name";
				ex = new SDKException(missingExceptionMessage);
                LogDispatcher.Instance.warning(missingExceptionMessage, new object[] { });
            }
			return ex;
		}
		private static readonly ExecutionResultMapper INSTANCE = new ExecutionResultMapper();
	}
}
