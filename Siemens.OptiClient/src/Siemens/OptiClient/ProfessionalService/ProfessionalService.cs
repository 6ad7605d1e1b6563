namespace Siemens.OptiClient.ProfessionalService
{
  using Siemens.OptiClient.Base.Contacts;
  using Siemens.OptiClient.Plugins;
  using Siemens.OptiClient.Plugins.Services;
  using Siemens.Symphonia.Services.ContactService;
  using Siemens.Symphonia.Services.EventBrokerService;
  using Siemens.Symphonia.Services.JournalFacadeService;
  using Siemens.Symphonia.Services.LicenseGrantingService;
  using Siemens.Symphonia.Services.PresenceService;
  using Siemens.Symphonia.Services.RulesService;
  using Siemens.Symphonia.Services.TellMeWhenService;
  using Siemens.Symphonia.Services.UserPreferencesService;
  using Siemens.Symphonia.Services.UserService;

  /// <summary>
  /// The provider's hold on the server for the other parts: its management classes, its logon,
  /// the user it logged on as, and the look-up of users by their addresses. What a provider does
  /// not have is null.
  /// </summary>
  public abstract class ProfessionalService : Service
  {
    /// <summary>
    /// The trace category of the professional services.
    /// </summary>
    protected const string LOG_CATEGORY = "PROFS";

    protected ProfessionalService(Plugin plugin)
      : base(plugin, "ProfessionalService", "ProfessionalService", false)
    {
    }

    protected ProfessionalService(Plugin plugin, Siemens.Symphonia.Services.LogonParameters logonParameters)
      : this(plugin)
    {
      this.logonParameters = logonParameters;
    }

    /// <summary>
    /// The logon the provider's services use.
    /// </summary>
    protected Siemens.Symphonia.Services.LogonParameters logonParameters;

    public virtual ContactConfigurationManagement ContactConfigurationManagement
    {
      get { return null; }
    }

    public virtual JournalFacadeManagement JournalManagement
    {
      get { return null; }
    }

    public virtual IPresenceManagement31 PresenceManagement
    {
      get { return null; }
    }

    public virtual EventBrokerManagement EventBrokerManagement
    {
      get { return null; }
    }

    public virtual IRulesManagement RulesManagement
    {
      get { return null; }
    }

    public virtual LicenseGrantingManagement LicenseGrantingManagement
    {
      get { return null; }
    }

    public virtual ITellMeWhenManagement TellMeWhenManagemnt
    {
      get { return null; }
    }

    public virtual UserPreferencesManagement UserPreferencesManagement
    {
      get { return null; }
    }

    /// <summary>
    /// The provider's application sharing.
    /// </summary>
    public virtual Siemens.Symphonia.Services.AppShareService.IAppShareService AppShareService
    {
      get { return null; }
    }

    public virtual IUserServiceManagement UserManagement
    {
      get { return null; }
    }

    public virtual IContactManagement ContactManagement
    {
      get { return null; }
    }

    /// <summary>
    /// The provider's event broker service, for the parts that know its type.
    /// </summary>
    public virtual object SharedServices_EventBrokerService
    {
      get { return null; }
    }

    public virtual object SharedServices_UserPresenceService
    {
      get { return null; }
    }

    public virtual Siemens.Symphonia.Services.LogonParameters SymphoniaServicesLogonParameter
    {
      get { return null; }
    }

    /// <summary>
    /// The server id of the user logged on.
    /// </summary>
    public virtual string OwnUserId
    {
      get { return null; }
    }

    /// <summary>
    /// The contact of the user logged on.
    /// </summary>
    public virtual Contact CurrentOscUser
    {
      get { return null; }
    }

    /// <summary>
    /// The server id of the user with the number; null when none is known.
    /// </summary>
    public virtual string FindContactByNumber(string dialInfo)
    {
      return null;
    }

    public virtual User FindPridaLorUserByIdentifier(Address address)
    {
      return null;
    }
  }
}
