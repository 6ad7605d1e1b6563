/*
 * Checks whether a profile given as XML in the command argument is currently in effect. It parses
 * the profile, then compares the client's preferred call target with the profile's target and,
 * when the license allows presence, compares the reported presence status, location and note with
 * the profile's values. Each compared item adds a success or failure line, and one message box
 * sums up the outcome under the profile name, with the information icon only when every item
 * matched. If reading the current target or presence throws, the per-item lines are dropped and a
 * generic check-profile error box is shown instead.
 */
using System;
using System.Text;
using System.Xml;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Target;
using System.Windows.Forms;
using Siemens.NorsaRio.Sdk.Osc.Delegates;

namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    public class CheckProfileTask : AbstractExecutionTask
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        public CheckProfileTask(string cmdArg, string locale, string custom, string mode)
            : base(cmdArg, locale, custom, mode)
        {
        }

        public override void execute()
        {
            log.info("cmdSetProfile()");
            // The argument is the profile XML that getProfileData parses. Without it there is
            // nothing to compare, so the user gets the missing-status box and executeWithFusion is
            // never called.
            if (!string.IsNullOrEmpty(getCmdArg()))
            {
                // Hands off to the base class with the collaboration license type; the comparison
                // itself lives in the fusionTaskCallback override.
                executeWithFusion(Delegates.License.LicenseType.CAP_COLLABORATION);
            }
            else
            {
                log.info("Can't execute set profile, as there is no status information available.");
                FusionCommandExecutor.showMessageBox(Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.MissingStatusInformation);
            }
        }

        protected override void fusionTaskCallback()
        {
            // error marks at least one item that did not match. fetchDataError marks a failure to
            // read the current state; it takes precedence and replaces the whole summary with a
            // generic error.
            bool error = false;
            bool fetchDataError = false;
            StringBuilder message = new StringBuilder();
            // partialResult gets one line per checked item, each preceded by a newline. Because of
            // that leading newline, the final box shows the header, an empty line, then one item
            // per line.
            StringBuilder partialResult = new StringBuilder();
            log.info("Executing fusionTaskCallback()");

            try
            {
                PresenceDelegate presenceDelegate = PresenceDelegateFactory.getInstance();
                TargetDelegate targetDelegate = TargetDelegateFactory.getInstance();
                // Parsing failures end up in the outer catch and show ErrorCheckProfile; these
                // include malformed XML and a root element other than Profile.
                Profile data = getProfileData(getCmdArg());
                string targetId = data.getTargetId();
                string target = data.getTarget();
                string statusName = data.getStatusName();
                int presenceId = data.getPresenceId();
                string location = data.getLocation();
                string statusText = data.getStatusText();
                string name = data.getName();
                PreferredTarget preferredTarget = null;
                UserPresenceInfo presenceInfo = null;

                // The target check runs only when the profile names a target id. A null preferred
                // target adds no line and sets no flag, so the target is then left out of the
                // summary.
                if (!string.IsNullOrEmpty(targetId))
                {
                    try
                    {
                        preferredTarget = targetDelegate.getPreferredTarget();
                        if (preferredTarget != null)
                        {
                            // Compared by string value against the incoming target id. For
                            // example, TargetId "100" against incoming id "200" gives an
                            // UnableSettingTarget line, formatted with the profile's Target text
                            // rather than the id.
                            if (preferredTarget.getIncomingTargetID() != targetId)
                            {
                                error = true;
                                partialResult.Append("\n");
                                partialResult.Append(string.Format(Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.UnableSettingTarget, target));
                            }
                            else
                            {
                                partialResult.Append("\n");
                                partialResult.Append(string.Format(Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.SuccessSettingTarget, target));
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        // The exception is only debug-logged; setting fetchDataError turns the
                        // final box into the generic error instead of a per-item summary.
                        log.debug("Error getting preferred target: " + e);
                        fetchDataError = true;
                    }
                }
                // When the license profile disallows presence, all presence checks are skipped and
                // only the target line can appear.
                if (FusionClient.getLicenseProfile().isPresenceAllowed())
                {
                    // -1 is getProfileData's marker for a missing presence id, and null marks a
                    // missing note. getProfileData never yields an empty note, so a null test is
                    // enough for it, while location is tested with IsNullOrEmpty.
                    if (presenceId != -1 || !string.IsNullOrEmpty(location) || statusText != null)
                    {
                        try
                        {
                            presenceInfo = presenceDelegate.getPresenceInfo();
                            if (presenceInfo != null)
                            {
                                // The status is compared by numeric id, but the line is worded
                                // with statusName, which holds the UserPresenceState element's
                                // text.
                                if (presenceId != -1)
                                {
                                    if (presenceInfo.getUserPresenceStatus().getID() != presenceId)
                                    {
                                        error = true;
                                        partialResult.Append("\n");
                                        partialResult.Append(string.Format(Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.UnableSettingPresence, statusName));
                                    }
                                    else
                                    {
                                        partialResult.Append("\n");
                                        partialResult.Append(string.Format(Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.SuccessSettingPresence, statusName));
                                    }
                                }
                                if (!string.IsNullOrEmpty(location))
                                {
                                    if (presenceInfo.getLocation() != location)
                                    {
                                        error = true;
                                        partialResult.Append("\n");
                                        partialResult.Append(string.Format(Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.UnableSettingLocation, location));
                                    }
                                    else
                                    {
                                        partialResult.Append("\n");
                                        partialResult.Append(string.Format(Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.SuccessSettingLocation, location));
                                    }
                                }
                                if (statusText != null)
                                {
                                    // The note is compared with the StatusText value by ordinal
                                    // string equality, so a difference in letter case or a
                                    // trailing space counts as a mismatch.
                                    if (presenceInfo.getNote() != statusText)
                                    {
                                        error = true;
                                        partialResult.Append("\n");
                                        partialResult.Append(string.Format(Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.UnableSettingStatusText, statusText));
                                    }
                                    else
                                    {
                                        partialResult.Append("\n");
                                        partialResult.Append(string.Format(Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.SuccessSettingStatusText, statusText));
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            log.debug("Error getting presence info: " + e);
                            fetchDataError = true;
                        }
                    }
                }
                // Example: the target matches, but presence id 3 is expected and 5 is reported.
                // error is then true, so the ErrorActivatingProfile box lists one success and one
                // failure line without the information icon. If both had matched, the
                // SuccessActivatingProfile box would use the information icon.
                if (!fetchDataError)
                {
                    if (error)
                    {
                        message.Append(string.Format(Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.ErrorActivatingProfile, name));
                        message.Append("\n");
                        message.Append(partialResult.ToString());
                        FusionCommandExecutor.showMessageBox(message.ToString());
                    }
                    else
                    {
                        message.Append(string.Format(Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.SuccessActivatingProfile, name));
                        message.Append("\n");
                        message.Append(partialResult.ToString());
                        FusionCommandExecutor.showMessageBox(message.ToString(), MessageBoxIcon.Information);
                    }
                }
                else
                {
                    log.info("Error occured when execute check profile.");
                    FusionCommandExecutor.showMessageBox(Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.ErrorCheckProfile);
                }
            }
            catch (Exception e)
            {
                // Catches whatever is thrown outside the two inner fetch blocks, such as XML
                // parsing or the license-profile query, and shows the same generic error as a
                // fetch failure.
                log.error("Exception occured when execute check profile:  {0}", e);
                FusionCommandExecutor.showMessageBox(Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.ErrorCheckProfile);
            }
        }

        /// <summary>
        /// Reads the children of a root Profile element into a Profile; a child that is absent or
        /// empty leaves its string field null. UserPresenceState becomes statusName and StatusText
        /// becomes the note text.
        /// </summary>
        private static Profile getProfileData(string profileData)
        {
            string name = null;
            string targetId = null;
            string target = null;
            string statusText = null;
            int presenceId = -1;
            string location = null;
            string text = null;

            XmlDocument document = new XmlDocument();
            // With no resolver, external DTDs or entities referenced in the argument are not
            // fetched while loading.
            document.XmlResolver = null;
            document.LoadXml(profileData);
            // Called on the document, this matches only a root element named Profile; any other
            // root gives null and the next line throws.
            XmlElement profileElement = document.SelectSingleNode("Profile") as XmlElement;
            XmlNode node = profileElement.SelectSingleNode("Name");
            if (node != null && !string.IsNullOrEmpty(node.InnerText))
            {
                name = node.InnerText;
            }
            node = profileElement.SelectSingleNode("TargetId");
            if (node != null && !string.IsNullOrEmpty(node.InnerText))
            {
                targetId = node.InnerText;
            }
            node = profileElement.SelectSingleNode("Target");
            if (node != null && !string.IsNullOrEmpty(node.InnerText))
            {
                target = node.InnerText;
            }
            node = profileElement.SelectSingleNode("UserPresenceState");
            if (node != null && !string.IsNullOrEmpty(node.InnerText))
            {
                statusText = node.InnerText;
            }
            node = profileElement.SelectSingleNode("UserPresenceStateId");
            if (node != null && !string.IsNullOrEmpty(node.InnerText))
            {
                // If the value cannot be parsed, TryParse sets presenceId to 0, not -1. So "abc"
                // leads to a comparison against presence id 0 instead of skipping the status
                // check.
                int.TryParse(node.InnerText, out presenceId);
            }
            node = profileElement.SelectSingleNode("Location");
            if (node != null && !string.IsNullOrEmpty(node.InnerText))
            {
                location = node.InnerText;
            }
            node = profileElement.SelectSingleNode("StatusText");
            if (node != null && !string.IsNullOrEmpty(node.InnerText))
            {
                text = node.InnerText;
            }
            log.debug("Found Profile Data(Name=" + name + ";Target=" + target + ";TargetId=" + targetId + ";Status=" + statusText + ";PresenceID=" + presenceId + ";Location=" + location + ";StatusText=" + text);

            return new Profile(name, target, targetId, statusText, presenceId, location, text);
        }

        /// <summary>
        /// Read-only holder for the parsed values. A presenceId of -1 means no status id was given,
        /// and a null string means that element was absent or empty.
        /// </summary>
        private class Profile
        {
            private string name;
            private string target;
            private string targetId;
            private string statusName;
            private int presenceId;
            private string location;
            private string text;

            public Profile(string name, string target, string targetId, string statusName, int presenceId,
                string location, string text)
            {
                this.name = name;
                this.target = target;
                this.text = text;
                this.location = location;
                this.targetId = targetId;
                this.presenceId = presenceId;
                this.statusName = statusName;
            }

            public string getName()
            {
                return name;
            }

            public string getTarget()
            {
                return target;
            }

            public string getTargetId()
            {
                return targetId;
            }

            public string getStatusName()
            {
                return statusName;
            }

            public int getPresenceId()
            {
                return presenceId;
            }

            public string getLocation()
            {
                return location;
            }

            public string getStatusText()
            {
                return text;
            }
        }
    }
}
