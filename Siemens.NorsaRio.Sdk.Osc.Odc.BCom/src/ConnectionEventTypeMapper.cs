/*
 * Translates connection event types into the remote enum, either one at a time or as a whole list,
 * to build the event filter sent with SetConnectionEventFilterRequest. The list overload calls the
 * single-value overload for each element, so a failure on one element aborts the whole conversion.
 */
using Siemens.NorsaRio.Sdk.Osc.Delegates.BCom;
using System.Collections.Generic;
using SOR = Siemens.OptiClient.RemoteControlObjects;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.BCom
{
    internal class ConnectionEventTypeMapper
    {
        /// <summary>
        /// Twelve named types map one-to-one onto remote values of the same name. Any other value,
        /// such as TYPE_ALL or TYPE_NONE, reaches default and throws BComDelegateException.
        /// </summary>
        internal static SOR.ConnectionEventType map(ConnectionEventType type)
        {
            SOR.ConnectionEventType result;
            switch (type)
            {
                case ConnectionEventType.TYPE_ALERTING:
                    result = SOR.ConnectionEventType.ALERTING;
                    break;
                case ConnectionEventType.TYPE_BUSY:
                    result = SOR.ConnectionEventType.BUSY;
                    break;
                case ConnectionEventType.TYPE_CONNECTED:
                    result = SOR.ConnectionEventType.CONNECTED;
                    break;
                case ConnectionEventType.TYPE_DIALTONE:
                    result = SOR.ConnectionEventType.DIALTONE;
                    break;
                case ConnectionEventType.TYPE_DISPLAY_INFO_CHANGED:
                    result = SOR.ConnectionEventType.DISPLAY_INFO_CHANGED;
                    break;
                case ConnectionEventType.TYPE_FAILED:
                    result = SOR.ConnectionEventType.FAILED;
                    break;
                case ConnectionEventType.TYPE_HELD:
                    result = SOR.ConnectionEventType.HELD;
                    break;
                case ConnectionEventType.TYPE_INITIATED:
                    result = SOR.ConnectionEventType.INITIATED;
                    break;
                case ConnectionEventType.TYPE_MOVED:
                    result = SOR.ConnectionEventType.MOVED;
                    break;
                case ConnectionEventType.TYPE_RINGBACK:
                    result = SOR.ConnectionEventType.RINGBACK;
                    break;
                case ConnectionEventType.TYPE_TERMINATED:
                    result = SOR.ConnectionEventType.TERMINATED;
                    break;
                case ConnectionEventType.TYPE_TRANSFER_PENDING:
                    result = SOR.ConnectionEventType.TRANSFER_PENDING;
                    break;
                default:
                    throw new BComDelegateException("Unknown ConnectionEvent Type: " + type.ToString());
            }
            return result;
        }

        /// <summary>
        /// A null list yields an empty array rather than null. Otherwise the array keeps the list's
        /// length and order, so [TYPE_BUSY, TYPE_HELD] becomes [BUSY, HELD].
        /// </summary>
        internal static SOR.ConnectionEventType[] map(List<ConnectionEventType> typeList)
        {
            SOR.ConnectionEventType[] result = { };
            if (typeList != null)
            {
                // The array is sized up front, and i advances in step with the foreach so each
                // slot is filled once.
                result = new SOR.ConnectionEventType[typeList.Count];
                var i = 0;
                foreach (var type in typeList)
                {
                    // A throw here leaves the method, so no partly filled array is returned.
                    result[i] = map(type);
                    ++i;
                }
            }
            return result;
        }
    }
}
