/*
 * Drives the connect-to ribbon control, which opens either an extended view window or the shared
 * speed dial form near the pointer. The constructor reads the default provider from the 32-bit
 * registry view and allows the control in limited mode unless that value is exactly OSA-Provider.
 * initialize creates the shared form through ConnectToGlobal and fills the names cache on a
 * background thread. onClick keeps at most one extended view task at a time, and every
 * TaskExecutionListener callback clears it so the next click can start a new one.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Forms;
using System.Drawing;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration;
using Microsoft.Office.Interop.Outlook;
using Redemption;
using Microsoft.Win32;
using Siemens.NorsaRio.Sdk.Osc.Tasks;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using System.Threading;
using Fusion4Office.Outlook.Common;
using Exception = System.Exception;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper
{
    public class SpeedDialButtonWrapper : AbstractLifecycleDependendRibbonControlContainerWrapper, TaskExecutionListener
    {
        /// <summary>
        /// Non-null while an extended view task is in flight; a click during that time opens
        /// nothing.
        /// </summary>
        ShowExtendedViewWindowTask extendedViewTask;

        public SpeedDialButtonWrapper(string controlId)
            : base(controlId)
        {
            // A missing value becomes an empty string, which still allows limited mode.
            object regValue = RegistryWrapper.GetValue(RegistryHive.LocalMachine, "Software\\Elmerio\\PridaLorFusionBundle", "OdcDefaultProvider", "", RegistryView.Registry32) ?? "";
            allowOnLimitedMode = regValue.ToString() != "OSA-Provider";
        }

        private void init()
        {
        }

        protected override FEATUREIDS getResponsibility()
        {
            return FEATUREIDS.OUTLOOK_OLFOU_CONNECT_TO;
        }

        public override bool initialize()
        {
            log.debug("initialize() begin : controlid=" + controlId, new object[] { });
            // The flag is set before the invalidation, so the callbacks the ribbon then runs see
            // the control as initialized.
            initialized = true;
            ThisAddIn.getRibbonUI().InvalidateControl(controlId);

            // Makes the shared speed dial form get built during initialization rather than on the
            // first click.
            ConnectToGlobal.Instance.Initialize();


            // strart async task for cach
            Thread t = new Thread(() =>
            {
                SpeedDialForm.InitNamesCacheStatic();
            });

            if (!t.TrySetApartmentState(ApartmentState.MTA))
            {
                // The thread still starts if the apartment state could not be set.
                log.warning("cound not set apartment state to MTA");
            }

            // if true, then the thread will not block the program from exiting.
            t.IsBackground = true;
            t.Start();


            log.debug("initialize() end : controlid=" + controlId, new object[] { });

            return true;
        }

        public override string getContent()
        {
            return null;
        }

        public override void finished()
        {
        }

        public override string getLabel()
        {
            return AddinResources.SpeedDialSearchCombo;
        }

        public override string getScreentip()
        {
            return AddinResources.SpeedDialSearchCombo;
        }

        public override string getSupertip()
        {
            return AddinResources.SpeedDialSupertip;
        }

        public override Bitmap getImage()
        {
            return Properties.Resources.ConnectTo;
        }

        public override bool getShowImage()
        {
            return true;
        }

        public override void onClick(IRibbonControl control)
        {
            // The setting defaults to true when absent. When it is false, the plain speed dial
            // form is shown and no task is created.
            bool extendedViewEnabled = DeploymentXmlReader.Instance.getBoolOrDefault("Outlook_Plugin_ConnectToEx", true);
            if (!extendedViewEnabled)
            {
                ShowSpeedDialForm();
                return;
            }

            try
            {
                if (extendedViewTask == null)
                {
                    log.info("Show Extended View window (connectTo)");
                    // The extended view window gets the same pointer-relative position the speed
                    // dial form would use.
                    var loc = ConnectToGlobal.Instance.GetScreenPosition();
                    try
                    {
                        // A failure here is logged and clears the field, so later clicks can
                        // open the window again.
                        extendedViewTask = new ShowExtendedViewWindowTask("connectTo", loc.X, loc.Y, this);
                        extendedViewTask.run();
                    }
                    catch (Exception e)
                    {
                        log.error("Error while opening Extended View window (connectTo) {0}", new object[] { e.ToString() });
                        extendedViewTask = null;
                    }
                }
                else
                {
                    log.debug("Extended View window has already been opened (nativechat)");
                }
            }
            catch (Exception e)
            {
                log.error("Exception while opening Extended View window (nativechat) {0}", new object[] { e.ToString() });
                extendedViewTask = null;
            }
        }

        public void ShowSpeedDialForm()
        {
            log.debug("ShowSpeedDialForm() begin : controlid=" + controlId, new object[] { });

            ConnectToGlobal.Instance.Show();

            log.debug("ShowSpeedDialForm() end : controlid=" + controlId, new object[] { });
        }

        #region Implementation: TaskExecutionListener

        /// <summary>
        /// Success, failure and stop each clear the task, so the next click can open the window
        /// again.
        /// </summary>
        void TaskExecutionListener.onExecutionFailed(System.Exception e)
        {
            log.error("Execution has failed");
            extendedViewTask = null;
        }

        void TaskExecutionListener.onExecutionStopped(int attempts)
        {
            log.warning("The task has been stopped after " + attempts + " attempts");
            extendedViewTask = null;
        }

        void TaskExecutionListener.onExecutionSucceeded(Object result)
        {
            log.info("extendedviewtask success (connectTo)");
            extendedViewTask = null;
        }

        #endregion

    }
}
