/*
 * Handles the buttons of the popup form: starting a call or chat task, or closing the form for
 * email. A flag ignores further clicks while a started task is running. The provider passes itself
 * as listener to each task. Failure or stop clears the flag, while success closes the form and
 * clears the flag on the UI thread.
 */
using PridaLor.Logger;
using Siemens.PridaLor.Fusion.Office2010.Outlook.MTSupport;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Provider.Forms;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Tasks;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Provider {
    public class TellMeWhenPopupProvider : ITellMeWhenPopupProvider, TaskExecutionListener {
        private static readonly LogDispatcher log = LogDispatcher.Instance;

        private readonly TellMeWhenPopupForm tellMeWhenPopupForm;
        private bool executionInProgress;

        public TellMeWhenPopupProvider(TellMeWhenPopupForm tellMeWhenPopupForm) {
            this.tellMeWhenPopupForm = tellMeWhenPopupForm;
        }

        public void makeCall(string phoneNumber) {
            if (executionInProgress) {
                log.info("Execution in progress, so button (makeCall) click ignored.");
                return;
            }

            try {
                Task task = new MakeCallTask(phoneNumber,
                    this);

                task.run();
                // The flag is set only after run returns. An exception from creating or running
                // the task is dropped before this line, so the flag stays false and the button can
                // be clicked again.
                executionInProgress = true;
            } catch (System.Exception) {
            }
        }

        public void createImSession(string imAddress) {
            if (executionInProgress) {
                log.info("Execution in progress, so button (createImSession) click ignored.");
                return;
            }

            try {
                Task chatTask = new ChatTask(imAddress, string.Empty,
                    this);

                chatTask.run();
                // As with makeCall, the flag is set only when the task was created and run without
                // an exception.
                executionInProgress = true;
            } catch (System.Exception) {
            }
        }

        public void sendEmail(string eMailAddress) {
            if (executionInProgress) {
                log.info("Execution in progress, so button (sendEmail) click ignored.");
                return;
            }

            // The email action starts no task; it only closes the form, and it leaves the flag as
            // it is.
            tellMeWhenPopupForm.Close();
        }

        public void onExecutionFailed(System.Exception e) {
            log.error("Execution of popupTask has failed.");
            executionInProgress = false;
        }

        public void onExecutionStopped(int attempts) {
            log.warning("The popupTask has been stopped after " + attempts + " attempts");
            executionInProgress = false;
        }

        public void onExecutionSucceeded(object result) {
            // Closing the form and clearing the flag happen together in the UI-thread delegate, so
            // the flag stays set until the close has run.
            ThreadHelper.getInstance().runInUiThread(delegate {
                log.info("The popupTask has been executed successfully.");

                tellMeWhenPopupForm.Close();
                executionInProgress = false;
            });
        }
    }
}
