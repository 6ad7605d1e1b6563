/*
 * A ribbon button that opens the target configuration window, with a fixed label, tips and image
 * taken from resources. It keeps at most one open request at a time. onClick starts a
 * ShowTargetConfigWindowTask only when none is pending, and passes itself as that task's listener
 * so that each of the three completion callbacks clears the pending task again. Exceptions thrown
 * while creating or running the task are logged and also clear it, so a later click can try again.
 */
using System;
using System.Drawing;
using Microsoft.Office.Core;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using System.Windows.Forms;

using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;
using Siemens.NorsaRio.Sdk.Osc.Tasks;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper
{
    public class TargetConfigButtonWrapper : AbstractLifecycleDependendRibbonControlWrapper, TaskExecutionListener
    {

        public TargetConfigButtonWrapper (string controlId) : base (controlId)
        {
        }

        /// <summary>
        /// The base constructor runs first, then enabled is overwritten with the given value.
        /// </summary>
        public TargetConfigButtonWrapper (string controlId, bool enabled) : this (controlId)
        {
            this.enabled = enabled;
        }

        protected override FEATUREIDS getResponsibility ()
        {
            return FEATUREIDS.TARGETCONFIG;
        }

        public override string getLabel ()
        {
            return AddinResources.TargetMenu_TargetButton_Label;
        }

        public override string getScreentip ()
        {
            return AddinResources.TargetMenu_TargetButton_Screentip;
        }

        public override string getSupertip ()
        {
            return AddinResources.TargetMenu_TargetButton_Supertip;
        }

        public override Bitmap getImage ()
        {
            return Outlook.Properties.Resources.Device_Edit;
        }

        /// <summary>
        /// Non-null while a window-opening task is in flight; onClick treats it as the guard
        /// against a second window.
        /// </summary>
        private ShowTargetConfigWindowTask task = null;

        /// <summary>
        /// The inner catch logs a failed construction or run and clears task so later clicks are
        /// not blocked; the outer catch
        /// clears it.
        /// </summary>
        public override void onClick (IRibbonControl control)
        {
            try
            {
                // Clicks while a task is still pending only produce a debug log entry.
                if (task == null)
                {
                    log.info ("Show Target Configuration window");

                    try
                    {
                        task = new ShowTargetConfigWindowTask (this);
                        task.run ();
                    }
                   catch(Exception e)
                    {
                        log.error ("Error while opening Target Configuration window {0}", e);
                        task = null;
                    }
                }
                else
                {
                    log.debug ("Target Configuration window has already been opened");
                }
            }
            catch (Exception e)
            {
                log.error ("Exception while opening Target Configuration window {0}", e);
                task = null;
            }
        }

        /// <summary>
        /// Failure, a stop after some number of attempts and success all end the pending state the
        /// same way, by clearing task after logging.
        /// </summary>
        public void onExecutionFailed (Exception e)
        {
            log.error ("Execution has failed");
            task = null;
        }

        public void onExecutionStopped (int attempts)
        {
            log.warning ("The task has been stopped after " + attempts + " attempts");
            task = null;
        }

        public void onExecutionSucceeded (object result)
        {
            log.info ("Target Configuration window has been opened");
            task = null;
        }
    }
}
