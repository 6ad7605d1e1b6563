namespace Siemens.Symphonia.Services.PresenceService
{
  public partial class PresenceManagement31
  {
    /// <summary>
    /// How the presence server is deployed, as it reports it.
    /// </summary>
    public enum DeploymentMode
    {
      Undefined,
      Normal,
      Standard,
      Sametime,
      OCS,
      OCS2007R2,
      OSC_V2,
      Emailit,
      OFFICE,
      DualMode,
      SipOnly,
      SipXmpp,
        SoftPhone,
        Avaya,
        CEBP,
        // the servlet services' modes
        OnPremises, OfflineSupported, NotOfflineSupported, PresenceOnly, UC, osc_with_ocsfe, osp,
        // the names tell-me-when gives the modes whose status codes it knows
        PridaLor = OSC_V2, MsOcs = OCS2007R2, osc = NotOfflineSupported, ocs = OfflineSupported
    }
  }
}
