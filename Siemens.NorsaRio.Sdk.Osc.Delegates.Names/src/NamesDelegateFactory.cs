/*
 * Asks AbstractDelegateFactory for NamesDelegate implementations and returns them typed, either as
 * one instance or as a list of all of them.
 */
using Siemens.NorsaRio.Sdk.Osc.Common;
using System.Collections.Generic;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Names
{
    
    public class NamesDelegateFactory
    {
        public static NamesDelegate getInstance()
        {
            return (NamesDelegate) AbstractDelegateFactory.getInstance(typeof(NamesDelegate));
        }
        
        public static List<NamesDelegate> getInstances()
        {
            List<NamesDelegate> list = new List<NamesDelegate>();
            // Each element is cast one by one, so an element that does not implement NamesDelegate
            // throws InvalidCastException instead of being skipped.
            foreach(var obj in (List<object>) AbstractDelegateFactory.getInstances(typeof(NamesDelegate)))
            {
                list.Add((NamesDelegate) obj);
            }
            return list;
        }
        /// <summary>
        /// Private, so the class is used only through its static methods.
        /// </summary>
        private NamesDelegateFactory(){}
    }
}
