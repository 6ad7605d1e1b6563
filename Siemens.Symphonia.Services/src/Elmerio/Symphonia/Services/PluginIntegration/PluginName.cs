namespace Elmerio.Symphonia.Services.PluginIntegration
{
    /// <summary>
    /// The plugin a PUT reply comes from.
    /// </summary>
    public enum PluginName
    {
        OUTLOOKFUSIONPLUGIN,
        Outlook,
        Notes,
        ActiveDirectory,
    }
}
