using System;
using Microsoft.Office.Core;
using PridaLor.Logger;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper
{
    /// <summary>
    /// Lifecycle wrapper class of RibbonControl
    /// </summary>
    public abstract class AbstractLifecycleDependendRibbonControlContainerWrapper : AbstractRibbonControlContainerWrapper, IPridaLorLifecycleEventListener
    {
        /// <summary>
        /// Base for ribbon controls whose enabled state follows the service lifecycle. The
        /// visibility depends on the feature licence.
        /// </summary>
        protected static LogDispatcher log = LogDispatcher.Instance;
        private PridaLorLifecycleManager lifecycleManager;
        protected bool allowOnLimitedMode = false;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="controlId">Ribbon-Control id</param>
        public AbstractLifecycleDependendRibbonControlContainerWrapper(string controlId)
            : base(controlId)
        {
            try
            {
                lifecycleManager = PridaLorLifecycleManager.getInstance();
                //per default disable the ribbon button untill lifecycle has detected that the PridaLor service is availabe
                enabled = false;
                lifecycleManager.addLifecycleEventListener(this);
            }
            catch (Exception e)
            {
                // If registration fails the control stays disabled for good, because no lifecycle
                // callbacks will arrive.
                log.error("Caught an unexpected Exception during construction of a RibbonControlWrapper. {0}", new object[] { e });
                enabled = false;
                lifecycleManager = null;
            }

        }

        /// <summary>
        /// Hidden when the licence check throws.
        /// </summary>
        public override bool isVisible()
        {
            bool visible = false;
            try
            {
                visible = FeatureAccessor.isFeatureAccessible(this.getResponsibility());
            }
            catch (Exception e)
            {
                log.error("Caught an unexpected exception during evaluation of the license dependend visibility check. {0}", new object[] { e });
            }
            return visible;
        }

        #region Lifecycle
        public bool IsLimitedMode
        {
            get
            {
                // With no lifecycle manager, the mode counts as limited.
                return lifecycleManager == null || lifecycleManager.LimiteMode;
            }
        }

        /// <summary>
        /// callback which gets invoked when the PridaLor service is available to call functions accross the odc interface
        /// </summary>
        public void onPridaLorAvailable()
        {
            // While in limited mode the control is enabled only for subclasses that set
            // allowOnLimitedMode.
            this.enabled = allowOnLimitedMode || !IsLimitedMode;
            invalidateControl();
        }
        /// <summary>
        /// callback which gets invoked when the PridaLor service is unavailable and doesn respond to the odc interface
        /// </summary>
        public void onPridaLorUnavailable()
        {
            this.enabled = false;
            invalidateControl();
        }

        /// <summary>
        /// A change of limited mode re-runs the availability logic, so the enabled state is
        /// recalculated.
        /// </summary>
        public void onLimitedModeChangedStatus()
        {
            onPridaLorAvailable();
        }
        #endregion

        public override bool isEnabled()
        {
            return enabled;
        }
    }
}
