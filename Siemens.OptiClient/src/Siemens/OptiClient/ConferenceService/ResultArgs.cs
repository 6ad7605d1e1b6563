/*
 * Results of requests that hand back a new object. A success constructor passes true to the base
 * and stores the object. A failure constructor passes the problem text, plus a solution text for
 * two of the three classes, and leaves the object null.
 */
namespace Siemens.OptiClient.ConferenceService
{
  using Siemens.Runtime;

  public class ArtefactResultArgs : ResultArgs
  {
    public ArtefactResultArgs(Artefact artefact)
      : base(true)
    {
      Artefact = artefact;
    }

    public ArtefactResultArgs(string sProblemText, string sSolutionText)
      : base(sProblemText, sSolutionText)
    {
    }

    /// <summary>
    /// Stays null when the failure constructor was used.
    /// </summary>
    public Artefact Artefact { get; private set; }
  }

  public class ContactMemberResultArgs : ResultArgs
  {
    public ContactMemberResultArgs(ContactMember contactMember)
      : base(true)
    {
      ContactMember = contactMember;
    }

    public ContactMemberResultArgs(string sProblemText, string sSolutionText)
      : base(sProblemText, sSolutionText)
    {
    }

    public ContactMember ContactMember { get; private set; }
  }

  public class ExternalMemberResultArgs : ResultArgs
  {
    public ExternalMemberResultArgs(ExternalMember externalMember)
      : base(true)
    {
      ExternalMember = externalMember;
    }

    public ExternalMemberResultArgs(string sProblemText)
      : base(sProblemText)
    {
    }

    public ExternalMember ExternalMember { get; private set; }
  }
}
