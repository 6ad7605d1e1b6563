/*
 * Keeps a conference's external participants in a locked list. The add and remove requests are
 * abstract, and the protected helpers change the list and return whether it changed, without
 * raising events.
 */
namespace Siemens.OptiClient.ConferenceService
{
  using System.Collections.Generic;
  using Siemens.Runtime;

  /// <summary>
  /// The external participants of a conference.
  /// </summary>
  public abstract class ExternalMembersManager
  {
    public Conference Conference { get; internal set; }

    public ExternalMember[] Items
    {
      get { lock (m_items) return m_items.ToArray(); }
    }

    public abstract ExternalMemberResultArgs AddExternalMemberRequest(string sText, string sTel, string sEmail);

    public abstract ResultArgs RemoveExternalMemberRequest(ExternalMember externalmember);

    /// <summary>
    /// Adds the member; false when it is there already.
    /// </summary>
    protected bool AddExternalMember(ExternalMember externalmember)
    {
      lock (m_items)
      {
        // Contains uses reference equality, since no Equals override is shown in the member
        // classes, so two members with the same text and number can both be listed.
        if (m_items.Contains(externalmember))
          return false;
        m_items.Add(externalmember);
        return true;
      }
    }

    protected bool RemoveExternalMember(ExternalMember externalmember)
    {
      lock (m_items)
        return m_items.Remove(externalmember);
    }

    private readonly List<ExternalMember> m_items = new List<ExternalMember>();
  }
}
