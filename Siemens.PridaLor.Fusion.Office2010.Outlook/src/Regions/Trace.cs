/*
 * Provides trace entry points that do nothing: Active always returns false and every write method
 * returns at once, so callers that check Active skip building their messages.
 */
using System;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Regions
{
    public static class Trace
    {
        public static bool Active { get { return false; } }
        public static void TW(String sMsg)
        {
            return;
        }

        public static void TW(String sMsg, Int32 number, String sExtra)
        {
            return;
        }
        
        public static void TWL(String sMsg)
        {
            return;
        }
        
        public static void TWL(String sTopic, String sMsg, Int32 x, Int32 y)
        {
            return;
        }

        /// <summary>
        /// Appends the value's ToString after a space, or passes the message alone when the value
        /// is null, then forwards to TWL, which discards it.
        /// </summary>
        public static void TWL(String sMessage, Object objValue)
        {
            if (objValue != null )
            {
                TWL(sMessage + " " + objValue.ToString());
            }
            else
            {
                TWL(sMessage);
            }
        }
        
        public static void TWE(String sTopic, String sMsg)
        {
            return;
        }
    }
}
