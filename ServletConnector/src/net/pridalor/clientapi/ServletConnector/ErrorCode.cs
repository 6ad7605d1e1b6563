namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
    /// <summary>
    /// Error codes carried by the status exceptions. Members named &lt;Area&gt;&lt;Name&gt; are
    /// found by ErrorCodeMapper from the server key "_error.&lt;Area&gt;-&lt;Name&gt;_"; the upper-case
    /// members are the login and call-control codes the server sends by their own name.
    /// </summary>
    public enum ErrorCode
    {
        TeamAddMemberFailed,
        NO_LICENSE,
        LOGIN_AUTH_PASSWORD_WRONG,
        LOGIN_AUTH_PASSWORD_CHANGE_REQUIRED,
        LOGIN_AUTH_PASSWORD_EXPIRED,
        LOGIN_AUTH_ACCOUNT_LOCKED,
        WEB_CONFERENCE_FAILED
    }
}
