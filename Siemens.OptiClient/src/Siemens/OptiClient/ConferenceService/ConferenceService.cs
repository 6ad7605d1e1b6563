namespace Siemens.OptiClient.ConferenceService
{
  using System;
  using System.Collections.Generic;
  using Siemens.OptiClient.Plugins;
  using Siemens.OptiClient.Plugins.Services;
  using Siemens.Runtime;

  /// <summary>
  /// The user's conferences: the templates kept on the server and the running ones. A new
  /// template comes from NewTemplate and is kept once its changes are saved.
  /// </summary>
  public abstract class ConferenceService : Service
  {
    protected ConferenceService(Plugin plugin)
      : base(plugin, "ConferenceService", "ConferenceService", false)
    {
    }

    public ConferencesManager ConferencesManager
    {
      get { return m_conferences; }
    }

    public ConferencesManager TemplatesManager
    {
      get { return m_templates; }
    }

    /// <summary>
    /// A licence of the conference kinds changed.
    /// </summary>
    public event EventHandler LicenseChanged;

    public bool LicenseMeetMeConference
    {
      get { return m_bLicenseMeetMe; }
      protected set { ChangeLicense(ref m_bLicenseMeetMe, value); }
    }

    public bool LicenseWebConference
    {
      get { return m_bLicenseWeb; }
      protected set { ChangeLicense(ref m_bLicenseWeb, value); }
    }

    public bool LicenseAdHocConference
    {
      get { return m_bLicenseAdHoc; }
      protected set { ChangeLicense(ref m_bLicenseAdHoc, value); }
    }

    /// <summary>
    /// Whether a new participant dials in, in a moderated and in an open conference.
    /// </summary>
    public bool DialInDefaultModeratedConference { get; protected set; }

    public bool DialInDefaultOpenConference { get; protected set; }

    /// <summary>
    /// How many conference participants may join or leave before their indications are no
    /// longer shown one by one.
    /// </summary>
    public int SuppressJoinLeftIndicationCount { get; protected set; }

    /// <summary>
    /// Whether the user may join a conference's web part (the web conference licence).
    /// </summary>
    public bool CanJoinWebConference()
    {
      return LicenseWebConference;
    }

    public abstract Conference NewTemplate();

    public abstract Dictionary<string, int> GetValidWebConferenceProviders();

    public abstract Dictionary<string, int> GetAllWebConferenceProviders();

    public abstract ResultArgs DeleteConferenceRequest(Conference conference);

    public abstract ResultArgs RemoveTemplateRequest(Conference conferenceTemplate);

    protected abstract Conference NewConference();

    protected void AddTemplate(Conference conferenceTemplate)
    {
      m_templates.Add(conferenceTemplate);
    }

    protected void RemoveTemplate(Conference conferenceTemplate)
    {
      m_templates.Remove(conferenceTemplate);
    }

    protected void AddConference(Conference conference)
    {
      m_conferences.Add(conference);
    }

    protected void RemoveConference(Conference conference)
    {
      m_conferences.Remove(conference);
    }

    private void ChangeLicense(ref bool bField, bool bValue)
    {
      if (bField == bValue)
        return;
      bField = bValue;
      if (LicenseChanged != null)
        LicenseChanged(this, EventArgs.Empty);
    }

    private bool m_bLicenseMeetMe;
    private bool m_bLicenseWeb;
    private bool m_bLicenseAdHoc;
    private readonly ConferencesManager m_conferences = new ConferencesManager();
    private readonly ConferencesManager m_templates = new ConferencesManager();
  }
}
