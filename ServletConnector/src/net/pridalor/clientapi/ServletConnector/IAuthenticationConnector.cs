using System;
using System.Text;
using net.pridalor.clientapi.ServletConnector.proto;

namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
    /// <summary>
    /// What AuthenticationConnector offers to the users of IxdefenServletConnector; one method a request.
    /// </summary>
    public interface IAuthenticationConnector
    {
        void AuthenticateByPassword(string userId, string password);

        void AuthenticateByPreEncodedPassword(string userId, string password);

        void Logout();
    }
}
