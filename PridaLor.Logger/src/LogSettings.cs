namespace PridaLor.Logger
{
    /// <summary>
    /// Order matters: SharedFileSink compares Verbosity with these values using "&gt;".
    /// </summary>
    public enum Level
    {
        N,
        F,
        E,
        W,
        I,
        D,
        V,
        P,
        H,
    }

    public enum SettingsScope
    {
        CurrentUser,      // Settings that apply only to the current user
        LocalMachine,     // Settings that apply to all users
        SystemDefaults    // default settings
    }
}
