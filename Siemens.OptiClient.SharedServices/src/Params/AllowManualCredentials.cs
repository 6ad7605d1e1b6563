namespace Siemens.OptiClient.SharedServices.Params
{
    /// <summary>
    /// Whether a single sign-on user may enter credentials by hand, and whether they are cached.
    /// </summary>
    public enum AllowManualCredentials
    {
        DO_NOT_ALLOW,
        ALLOW,
        ALLOW_WITH_CACHE
    }
}
