/*
 * Event data describing a PUT exchange for a plugin. It carries a flag saying whether this is a
 * reply to a PUT, a flag saying whether the PUT succeeded, and which plugin is involved. All three
 * are plain read-write properties that the sender fills in before raising the event.
 */
#region Using Directives

using System;

#endregion

namespace Elmerio.Symphonia.Services.PluginIntegration
{
    public class PutArgs : EventArgs
    {
        private bool m_replyingToPUT;
        private bool m_putSucceeded;
        private PluginName m_pluginName;
        /// <summary>
        /// Both flags start false and the plugin starts as OUTLOOKFUSIONPLUGIN, so a sender only
        /// has to set the values that differ.
        /// </summary>
        public PutArgs(){
            m_putSucceeded=false;
            m_replyingToPUT=false;
            m_pluginName=PluginName.OUTLOOKFUSIONPLUGIN;
        }
        public bool replyingToPUT
        {
            get { return m_replyingToPUT; }
            set { m_replyingToPUT=value; }
        }
        public bool putSucceeded
        {
            get { return m_putSucceeded; }
            set { m_putSucceeded=value; }
        }
        public PluginName pluginName
        {
            get { return m_pluginName; }
            set { m_pluginName=value; }
        }
    }
}
