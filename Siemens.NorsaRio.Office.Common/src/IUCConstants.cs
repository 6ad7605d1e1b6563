namespace Siemens.NorsaRio.Office.Common
{
    /// <summary>
    /// Describes the option used to login in addin
    /// </summary>
    public enum dialoption
    {
        /// <summary>
        /// represents number pin option.
        /// </summary>
        NUMBERPIN = 0,

        /// <summary>
        /// represents pin option.
        /// </summary>
        PIN = 1,

        /// <summary>
        /// represents blank option.
        /// </summary>
        BLANK = 2,

        // the names the options dialog uses
        None = NUMBERPIN,
        NumberOrPin = PIN,
        Empty = BLANK
    }

    /// <summary>
    /// Describes the result of user authentication.
    /// User account locked, network problem, username and password problem
    /// are some of the cases which may occur.
    /// </summary>
    internal enum LastLogonResult
    {
        /// <summary>
        /// represents Unknown type of last logon result.
        /// </summary>
        Unknown = -1,

        /// <summary>
        /// represents user logged in successfully.
        /// </summary>
        Success = 0,

        /// <summary>
        /// represents user not allowed to login because of account is locked.
        /// </summary>
        AccountLocked = 1,

        /// <summary>
        /// represents user not allowed to login because of invalid user id.
        /// </summary>
        InvalidUserId = 2,

        /// <summary>
        /// represents user not able to login because of a network problem.
        /// </summary>
        NetworkProblem = 3
    }
}
