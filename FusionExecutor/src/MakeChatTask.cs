/*
 * Opens an instant-messaging session for the address given as the command argument, using an
 * AsyncFusionTask instead of FusionClient. execute starts a connect, cuts off any "?" suffix from
 * the argument, then hands off to setupChat, which waits for the connection and acts on the
 * resulting status. As a phone-number selection callback, it routes a chosen number through the
 * same setupChat path. IsValidEmail is a separate pattern check.
 */
using System;
using System.Text.RegularExpressions;

using PridaLor.Logger;

using Siemens.NorsaRio.Sdk.Osc.Delegates.InstantMessaging;
using Siemens.NorsaRio.Sdk.Osc.Executor.Properties;
using Siemens.NorsaRio.Sdk.Osc.Tasks;
using Siemens.NorsaRio.Sdk.Osc.Delegates.License;



namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    public class MakeChatTask : AbstractExecutionTask, IPhoneNumberSelectionCallback
    {
        public MakeChatTask(String cmdArg, String locale, String custom, String mode) : base(cmdArg, locale, custom, mode) { }

        public override void execute()
        {
            log.info("cmdMakeChatAsync()");
            try
            {
                // A new AsyncFusionTask is made on every execute; setupChat, executeSelected and
                // cancelSelection all use this field.
                fusionTask = new AsyncFusionTask();
                // The connection is started here, and setupChat later blocks in waitConnect until
                // it settles.
                fusionTask.connect(false);

                if (!string.IsNullOrEmpty(getCmdArg()))
                {
                    string imAddress;
                    string cmdArg = getCmdArg() ?? "";
                    log.info("Received im address line: " + cmdArg);
                    // Everything from the first '?' onward is dropped, e.g. "user@host?subject=x"
                    // becomes "user@host".
                    if (cmdArg.Contains("?"))
                    {
                        log.info("Remove additional headers from im address line");
                        imAddress = cmdArg.Substring(0, cmdArg.IndexOf('?'));
                    }
                    else
                    {
                        imAddress = cmdArg;
                    }
                    setupChat(imAddress);
                    fusionTask.waitConnect();
                }
                else
                {
                    log.info("Unable to setup chat due to missing im address");
                }
            }
            catch (Exception e)
            {
                log.error("Exception occured when execute make chat:  {0}", e);
                FusionCommandExecutor.showMessageBox(Resources.ErrorExecutingFeature);
            }
            // Runs after the try/catch, so it is reached both on success and after a caught
            // exception.
            fusionTask.disconnect();
        }

        /// <summary>
        /// Status mapping: DISCONNECTED shows a connection error, CONNECTED shows the no-license
        /// message, and LICENSED opens the IM session, or shows the missing-number message for an
        /// empty address. Any other status does nothing. It is public so the selection callback can
        /// reuse it.
        /// </summary>
        public void setupChat(string imAddress)
        {
            log.info("Executing Setup Chat with im=" + imAddress);

            fusionTask.waitConnect();
            
            switch (fusionTask.getStatus())
            {
                default:
                    break;
                case AsyncFusionTask.FusionStatus.DISCONNECTED:
                    FusionCommandExecutor.showMessageBox(Resources.ErrorSettingUpConnection);
                    break;
                case AsyncFusionTask.FusionStatus.CONNECTED:
                    FusionCommandExecutor.showMessageBox(Resources.NoLicenseForFeatureExecution);
                    break;
                case AsyncFusionTask.FusionStatus.LICENSED:
                    if (String.IsNullOrEmpty(imAddress))
                    {
                        FusionCommandExecutor.showMessageBox(Resources.MissingPhoneNumber);
                    }
                    else
                    {
                        InstantMessagingDelegateFactory.getInstance().createIMSession(imAddress);
                    }
                    break;
            }
        }
        
        /// <summary>
        /// Selection callback: the chosen number is used directly as the IM address.
        /// </summary>
        public void executeSelected(string phoneNumber)
        {
            this.setupChat(phoneNumber);
        }

        /// <summary>
        /// On cancel it only waits for the pending connect; no message is shown.
        /// </summary>
        public void cancelSelection()
        {
            fusionTask.waitConnect();
        }

        private AsyncFusionTask fusionTask;

        private static LogDispatcher log = LogDispatcher.Instance;        

        /// <summary>
        /// The pattern is not anchored, so any run of non-blank characters, then '@', then more
        /// non-blank characters anywhere in s matches: "a@b" and "x a@b y" both give true. A null s
        /// makes IsMatch throw, and that is caught as false.
        /// </summary>
        public static bool IsValidEmail(string s)
        {
            try
            {
                return Regex.IsMatch(s, @"\S+?@\S+");
            }
            catch      // doesn't matter why
            {
                return false;
            }
        } 
    }
}
