namespace Siemens.OptiClient.CredentialsService
{
  /// <summary>
  /// The user's logon to the server: user id and password.
  /// </summary>
  public class LoginParameter
  {
    public LoginParameter()
      : this(string.Empty, string.Empty)
    {
    }

    public LoginParameter(string sUserId, string sPassword)
    {
      UserId = sUserId;
      Password = sPassword;
    }

    public string UserId { get; private set; }

    public string Password { get; private set; }
  }
}
