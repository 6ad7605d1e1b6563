/*
 * Result of a logon test, with the login type fixed at construction.
 */
namespace PridaLor.Connector.Dto
{

    /**
     * Simple data structure that contains result of TestLogon request
     */
    public class TestLogonResultArgs : ServiceResultArgs
    {

        /// <summary>
        /// LoginType is always SymPassphrase here. Done mirrors Successful, so a failed logon
        /// leaves both false.
        /// </summary>
        public TestLogonResultArgs(bool bSuccessful, string userId)
        {
            LoginType = "SymPassphrase";
            SymUserId = userId;
            Successful = bSuccessful;
            Done = bSuccessful;
        }

        public string LoginType { get; set; }
        public string SymUserId { get; set; }
    }
}
