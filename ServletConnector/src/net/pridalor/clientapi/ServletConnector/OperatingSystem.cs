namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
    /// <summary>
    /// The platform a FastViewer executable is requested for. Windows is the default (0) and the
    /// fallback of GetUserAgentByOperatingSystem.
    /// </summary>
    public enum OperatingSystem
    {
        Windows,
        MacOs,
        Linux
    }
}
