/*
 * Reads the domain and user name of the account running the current process from
 * System.Environment on every access.
 */
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Util
{
    public sealed class UserInfo
    {
        public static string UserDomain
        {
            get
            {
                return System.Environment.UserDomainName;
            }
        }

        public static string Username
        {
            get
            {
                return System.Environment.UserName;
            }
        }

        private UserInfo() { }
    }
}
