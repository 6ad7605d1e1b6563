namespace Elmerio.Platform.Licensing
{
    using Elmerio.OptiClient.ServletServices.ServletConnector;

    /// <summary>
    /// What the licence service of the servlet edition asks the UC server with: the logon and the
    /// servlet connector of the provider.
    /// </summary>
    internal static class LicenseServiceProvider
    {
        internal static Siemens.Symphonia.Services.LogonParameters LogonParameters { get; set; }

        internal static ServletConnectorService ServletConnectorService { get; set; }
    }
}
