/*
 * Keeps one shared list of trace settings views and forwards each broadcast call to every
 * registered view. Callers get the single instance through getInstance, register views with add
 * and then call refreshContent, traceOnOff, setDefaultTraceSettings, adjustTraceSettings or
 * traceRootChanged; each of these walks the list in registration order.
 */
using OCDIAG.Forms;
using OCDIAG.Properties;
using System.Collections.Generic;
using OCDIAG.Forms.Override;
using System.Windows.Forms;
using Microsoft.Win32;

namespace OCDIAG.Data
{
    /// <summary>
    /// Diese Klasse wird im Event, dass die Root verändert wurde,
    /// informiert.
    /// </summary>
    internal class TraceConfigurationInformer
    {

        /// <summary>
        /// Created on the first getInstance call and then reused for the rest of the process.
        /// </summary>
        private static TraceConfigurationInformer INSTANCE;

        private List<ITraceConfigUI> traceList;

        public static TraceConfigurationInformer getInstance()
        {
            if (TraceConfigurationInformer.INSTANCE == null)
            {            	
                TraceConfigurationInformer.INSTANCE = new TraceConfigurationInformer();
            }

            return TraceConfigurationInformer.INSTANCE;
        }

        private TraceConfigurationInformer()
        {
            traceList = new List<ITraceConfigUI>();
        }

        /// <summary>
        /// No duplicate check and no removal: a view added twice is notified twice, and every added
        /// view stays referenced by the instance.
        /// </summary>
        public void add(ITraceConfigUI item)
        {
            traceList.Add(item);
        }

        public void refreshContent()
        {
            foreach(ITraceConfigUI item in traceList)
           {
              item.refreshContent();
            }
        }
		/// <summary>
		/// Traces ein oder aus
		/// </summary>
		/// <param name="on">if true-> trace an sonst trace aus</param>
		public void traceOnOff(bool on)
        {
           // Both branches pass the flag unchanged to every registered view.
           if(on)
           {
               foreach(ITraceConfigUI item in traceList)
               {
                   item.traceOnOff(true);
               }
           }
		   else
		   {
               foreach(ITraceConfigUI item in traceList)
               {
                   item.traceOnOff(false);
               }
		   }
        }
		public void setDefaultTraceSettings()
		{
            foreach(ITraceConfigUI item in traceList)
            {
                item.setDefaultTraceSettings();
            }
		}

		public void adjustTraceSettings()
		{
            foreach(ITraceConfigUI item in traceList)
            {
                item.adjustTraceSettings();
            }
		}
		
        public void traceRootChanged()
        {
            foreach (ITraceConfigUI item in traceList)
            {
                item.traceRootChanged();
            }
        }
    }
}
