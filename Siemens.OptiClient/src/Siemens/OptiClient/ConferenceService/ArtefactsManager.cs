namespace Siemens.OptiClient.ConferenceService
{
  using System.Collections.Generic;
  using Siemens.Runtime;

  /// <summary>
  /// The documents of a conference; the provider adds and removes them as its server allows.
  /// </summary>
  public abstract class ArtefactsManager
  {
    public Conference Conference { get; internal set; }

    public Artefact[] Items
    {
      get { lock (m_items) return m_items.ToArray(); }
    }

    public abstract ArtefactResultArgs AddArtefactRequest(string sUrl);

    public abstract ResultArgs RemoveArtefactRequest(Artefact artefact);

    /// <summary>
    /// Adds the document; false when it is there already.
    /// </summary>
    protected bool AddArtefact(Artefact artefact)
    {
      lock (m_items)
      {
        if (m_items.Contains(artefact))
          return false;
        m_items.Add(artefact);
        return true;
      }
    }

    protected bool RemoveArtefact(Artefact artefact)
    {
      lock (m_items)
        return m_items.Remove(artefact);
    }

    private readonly List<Artefact> m_items = new List<Artefact>();
  }
}
