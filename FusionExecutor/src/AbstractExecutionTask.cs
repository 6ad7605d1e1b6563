/*
 * Base for command tasks. It keeps the four constructor strings for subclasses to read, and offers
 * executeWithFusion, which connects through FusionClient, compares the client's license with the
 * license a feature needs, and runs the overridable fusionTaskCallback only when that comparison
 * allows it. Subclasses implement execute and, when they need the client, call executeWithFusion
 * from it and put the feature's own work into fusionTaskCallback. Failures are logged and shown in
 * a message box instead of being thrown. The connection lives in FusionClient's static state, and
 * each executeWithFusion call closes it before returning.
 */
using System;

using PridaLor.Logger;

using Siemens.NorsaRio.Sdk.Osc.Delegates.License;
using Siemens.NorsaRio.Sdk.Osc.Executor.Properties;

namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    public abstract class AbstractExecutionTask
    {
        /// <summary>
        /// Entry point each subclass defines; it alone decides whether to go through
        /// executeWithFusion at all, as SendEmailTask shows by not doing so.
        /// </summary>
        public abstract void execute();

        /// <summary>
        /// Values are stored exactly as given, null included; nothing here checks them.
        /// </summary>
        public AbstractExecutionTask(String cmdArg, String locale, String custom, String mode)
        {
            this.cmdArgField = cmdArg;
            this.localeField = locale;
            this.customField = custom;
            this.modeField = mode;
        }

        public String getCmdArg()
        {
            return this.cmdArgField;
        }

        public String getLocale()
        {
            return this.localeField;
        }

        public String getCustom()
        {
            return this.customField;
        }

        public String getMode()
        {
            return this.modeField;
        }

        /// <summary>
        /// Reached only after the license check in executeWithFusion passes; this default only
        /// logs, so a subclass that uses executeWithFusion overrides it with the actual feature.
        /// </summary>
        protected virtual void fusionTaskCallback()
        {
            log.debug("AbstractExecutionTask.fusionTaskCallback()");
        }

        /// <summary>
        /// Same as the two-argument form with retrieveProfile true, so the license profile is also
        /// fetched while connecting.
        /// </summary>
        protected void executeWithFusion(LicenseType requiredLicense)
        {
            executeWithFusion(requiredLicense, true);
        }

        /// <summary>
        /// License rules applied below: ENTERPRISE allows every request, PROFESSIONAL allows all
        /// but ENTERPRISE, ESSENTIAL refuses ENTERPRISE and PERSONAL, and PERSONAL allows only
        /// ESSENTIAL. Example: a PROFESSIONAL client and a PERSONAL request run the callback, while
        /// a PERSONAL client and a PROFESSIONAL request get the no-license message.
        /// </summary>
        protected void executeWithFusion(LicenseType requiredLicense, bool retrieveProfile)
        {
            log.info("ExecutionTask.executeWithFusion(requiredLicense=" + requiredLicense + ", retrieveProfile=" + retrieveProfile + ")");

            try
            {
                if (FusionClient.connect(retrieveProfile))
                {
                    // Reads the license cached by the connect call just above; NONE and any value
                    // not listed share the refusal branch.
                    switch (FusionClient.getLicenseType())
                    {
                        //Not allowed
                        case LicenseType.NONE:
                        default:
                            {
                                log.error("No License available.");
                                FusionCommandExecutor.showMessageBox(Resources.NoLicenseForFeatureExecution);
                                break;
                            }

                        case LicenseType.ESSENTIAL:
                            {
                                // With an ESSENTIAL client, requests for ESSENTIAL or PROFESSIONAL
                                // still pass.
                                if (requiredLicense == LicenseType.ENTERPRISE || requiredLicense == LicenseType.PERSONAL)
                                {
                                    log.error("Got ESSENTIAL License but required: " + requiredLicense);
                                    FusionCommandExecutor.showMessageBox(Resources.NoLicenseForFeatureExecution);
                                }
                                else
                                {
                                    fusionTaskCallback();
                                }
                                break;
                            }

                        case LicenseType.PROFESSIONAL:
                            {
                                if (requiredLicense == LicenseType.ENTERPRISE)
                                {
                                    log.error("Got PROFESSIONAL License but required: " + requiredLicense);
                                    FusionCommandExecutor.showMessageBox(Resources.NoLicenseForFeatureExecution);
                                }
                                else
                                {
                                    fusionTaskCallback();
                                }
                                break;
                            }

                        //Allows every feature
                        case LicenseType.ENTERPRISE:
                            {
                                fusionTaskCallback();
                                break;
                            }

                        //Only allows features requesting ESSENTIAL license
                        case LicenseType.PERSONAL:
                            {
                                // PERSONAL is the narrowest grant here: even a PROFESSIONAL
                                // request is refused.
                                if (requiredLicense == LicenseType.ESSENTIAL)
                                {
                                    fusionTaskCallback();
                                }
                                else
                                {
                                    log.error("Got PERSONAL License but required: " + requiredLicense);
                                    FusionCommandExecutor.showMessageBox(Resources.NoLicenseForFeatureExecution);
                                }
                                break;
                            }
                    }
                }
                else
                {
                    log.error("Communication Problems occured when try establish Connection to Fusion Client.");
                    FusionCommandExecutor.showMessageBox(Resources.ErrorSettingUpConnection);
                }
            }
            catch (Exception e)
            {
                log.error("Exception occured when try establish Connection to Fusion Client:  {0} {0}", e);
                FusionCommandExecutor.showMessageBox(Resources.ErrorSettingUpConnection);
            }

            // Placed after the try/catch so the connection is closed after every outcome: success,
            // refusal, failed connect or exception.
            FusionClient.disconnect();
        }

        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Backing values for the four getters, set once in the constructor.
        /// </summary>
        private String cmdArgField;

        private String localeField;

        private String customField;

        private String modeField;
    }
}
