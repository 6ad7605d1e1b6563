/*
 * Holds a conference document whose Url only a derived class can change; ChangeToRequest asks for
 * a new address.
 */
namespace Siemens.OptiClient.ConferenceService
{
  using System;

  /// <summary>
  /// A document (by its address) that belongs to a conference.
  /// </summary>
  public abstract class Artefact
  {
    protected Artefact(Conference conference, string sUrl)
    {
      Conference = conference;
      m_sUrl = sUrl;
    }

    public event EventHandler UrlChanged;

    public Conference Conference { get; private set; }

    public string Url
    {
      get { return m_sUrl; }
      protected set
      {
        // Setting the same address again raises nothing, and the constructor writes the field
        // directly, so no UrlChanged comes at creation.
        if (m_sUrl == value)
          return;
        m_sUrl = value;
        if (UrlChanged != null)
          UrlChanged(this, EventArgs.Empty);
      }
    }

    public abstract bool ChangeToRequest(string sUrl);

    private string m_sUrl;
  }
}
