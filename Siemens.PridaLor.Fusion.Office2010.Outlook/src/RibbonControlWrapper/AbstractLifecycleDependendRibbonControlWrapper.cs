using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using System;
using PridaLor.Logger;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper
{

  /// <summary>
  /// This helper class represents some basic methods for all buttons that
  /// change their state according to the state of the PridaLor Fusion Client.
  /// </summary>
  public abstract class AbstractLifecycleDependendRibbonControlWrapper : AbstractRibbonControlWrapper, IPridaLorLifecycleEventListenerEx, IPridaLorLifecycleEventListener
  {

    /// <summary>
    /// Stores the Logger object for trace output.
    /// </summary>
    protected static LogDispatcher log = LogDispatcher.Instance;


    /// <summary>
    /// Stores the only instance of the PridaLorLifecycleManager.
    /// </summary>

    private PridaLorLifecycleManager lifecycleManager;

    /// <summary>
    /// Flag to determine whether the ribbon control should be
    /// active in limited mode.
    /// </summary>
    protected bool allowOnLimitedMode;

    /// <summary>
    /// Constructor of the class PridaLorLifecycleDependendButtonWrapper.
    /// </summary>
    public AbstractLifecycleDependendRibbonControlWrapper(String controlId) : base(controlId)
    {
      try
      {
        // If getting the manager or registering the listener throws, the manager is set to null.
        // IsLimitedMode then always reports true, so the control stays disabled unless
        // allowOnLimitedMode is set.
        lifecycleManager = PridaLorLifecycleManager.getInstance();
        this.enabled = false;
        //Add this instance as a PridaLorLifecycleEventListener
        lifecycleManager.addLifecycleEventListener(this);

      }
      catch (Exception e)
      {
        log.error("Caught an unexpected Exception during construction of a RibbonControlWrapper. {0}", e);
        this.enabled = false;
        lifecycleManager = null;
      }
    }

    /// <summary>
    /// <see cref="AbstractRibbonControlWrapper.isVisible()"/>
    /// </summary>
    /// <returns></returns>
    public override bool isVisible()
    {
      Boolean visibility = false;
      try
      {
        // Any exception from the license check is treated as "not licensed", so the control is
        // hidden instead of the ribbon callback failing.
        visibility = FeatureAccessor.isFeatureAccessible(this.getResponsibility());
      }
      catch (Exception e)
      {
        log.error("Caught an unexpected exception during evaluation of the license dependend visibility check. {0}", e);
      }

      return visibility;
    }

    /// <summary>
    /// <see cref="AbstractRibbonControlWrapper.isEnabled()"/>
    /// </summary>
    /// <returns></returns>
    public override bool isEnabled()
    {
      return enabled;
    }

    /// <summary>
    /// <see cref="IPridaLorLifecycleEventListener.OnPridaLorAvailable()"/>
    /// </summary>
    public virtual void onPridaLorAvailable()
    {
      // Available alone is not enough: the control is enabled only outside limited mode, unless
      // allowOnLimitedMode is set. For example, a disconnected client counts as limited mode.
      enabled = allowOnLimitedMode || !IsLimitedMode;
      invalidateControl();
    }

    /// <summary>
    /// <see cref="IPridaLorLifecycleEventListener.OnPridaLorUnavailable()"/>
    /// </summary>
    public virtual void onPridaLorUnavailable()
    {
      enabled = false;
      invalidateControl();
    }

    /// <summary>
    /// Checks, if the PridaLor Fusion service is available.
    /// </summary>
    /// <returns>true, if the PridaLor Fusion service is available.</returns>
    protected bool isPridaLorAvailable()
    {
      // This also returns false when the status is not connected or when no lifecycle manager
      // exists.
      return !IsLimitedMode;
    }
    /// <summary>
    /// <see cref="IPridaLorLifecycleEventListenerEx.OnLimitedModeChangedStatus()"/>
    /// </summary>
    public virtual void onLimitedModeChangedStatus()
    {
      //enable this control if it should be enabled in limited mode
      //sometimes the lifecycle manager sends its last event when not available
      //this results in a wrong enabled satate for this control: fix this

      onPridaLorAvailable();
      // The enabled state is recomputed from the current limited mode status, not from the last
      // lifecycle event that was received.
      log.debug("onLimitedModeChangedStatus");
    }

    /// <summary>
    /// <see cref="IPridaLorLifecycleEventListenerEx.onAutenthicationChanged()"/>
    /// </summary>
    public virtual void onAutenthicationChanged()
    {
    }

    /// <summary>
    /// <see cref="PridaLorLifecycleManager.IsLimitedMode"/>
    /// </summary>
    public Boolean IsLimitedMode
    {
      // This is true when there is no manager, when the manager is in limited mode, or when the
      // status is not connected.
      get { return (lifecycleManager == null) || lifecycleManager.LimiteMode || !lifecycleManager.IsStatusConnected(); }
    }
  }
}
