/*
 * Carries a user name and a password as event data. The constructor stores both as given, and the
 * two read-only properties return them.
 */
using System;

namespace Siemens.OptiClient.SharedServices.Options
{
    public class ChangePasswordEventArgs : EventArgs
    {
        private string m_user;
        private string m_password;

        public ChangePasswordEventArgs(string user, string password)
        {
            m_user = user;
            m_password = password;
        }

        public string User
        { get { return m_user; } }

        public string Password
        { get { return m_password; } }
    }
}
