/*
 * Wraps the base login parameter type in an internal class whose constructors are internal.
 */
namespace Siemens.OptiClient.SharedServices.CredentialsService
{
    class LoginParameter : Siemens.OptiClient.CredentialsService.LoginParameter
    {
        internal LoginParameter()
        {
        
        }

        /// <summary>
        /// Hands both values unchanged to the base constructor.
        /// </summary>
        internal LoginParameter(string UserId, string Password) : base (UserId, Password)
        {
        
        }

    }
}
