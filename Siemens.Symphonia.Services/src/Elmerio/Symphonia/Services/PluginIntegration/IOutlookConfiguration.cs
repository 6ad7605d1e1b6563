using System;

namespace Elmerio.Symphonia.Services.PluginIntegration
{
    /// <summary>
    /// The integration settings a plugin (Outlook, Notes, Active Directory) reads and writes as
    /// its configuration string; SettingsChanged tells when they were written.
    /// </summary>
    public interface IOutlookConfiguration
    {
        event EventHandler<PutArgs> SettingsChanged;

        bool FromRemoteAdapterString(PluginName pluginName, string pluginConfiguration);

        string ToRemoteAdapterString(PluginName pluginName);
    }
}
