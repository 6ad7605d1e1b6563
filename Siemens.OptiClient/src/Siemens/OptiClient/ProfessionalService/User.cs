namespace Siemens.OptiClient.ProfessionalService
{
  /// <summary>
  /// A user of the server as the client knows it: the server id and the user's addresses.
  /// </summary>
  public class User
  {
    public User(string sUserId, string sMediaPresence, string sEmail, string sImpp, string sPhoneBusiness)
    {
      UserId = sUserId;
      MediaPresence = sMediaPresence;
      Email = sEmail;
      Impp = sImpp;
      PhoneBusiness = sPhoneBusiness;
    }

    public string UserId { get; private set; }

    public string MediaPresence { get; private set; }

    public string Email { get; private set; }

    public string Impp { get; private set; }

    public string PhoneBusiness { get; private set; }
  }
}
