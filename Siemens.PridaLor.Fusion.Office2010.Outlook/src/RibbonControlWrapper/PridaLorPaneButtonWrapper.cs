/*
 * Backs each button in the pane's main menu: a switch on the control id picks its label and image,
 * and a click starts a task that opens the matching window. Each task gets this wrapper as its
 * TaskExecutionListener, and its reference is kept until one of the three listener callbacks
 * clears it, so clicks while a task is pending only log. Seven buttons share one extended view
 * task field, while favourites and call control each have their own. Enabled state follows the
 * lifecycle events handled in the base class, and visibility follows the ExtendedViewMenu feature
 * check. The Outlook major version is read into a static field when a button is built and that
 * field is still zero.
 */
using System;
using System.Drawing;

using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;

using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Tasks;
using System.Collections.Generic;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.User;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper
{
  /// <summary>
  /// This class represents the buttons in the PridaLor Pane main menu.
  /// </summary>
  public class PridaLorPaneButtonWrapper : AbstractLifecycleDependendRibbonControlWrapper, TaskExecutionListener
  {
    private string group_name;//Contains the configuration section name for any dynamic menu items

    /// <summary>
    /// Menu wrapper that owns this button; onClick asks it to invalidate after every click,
    /// whatever the control id was, so Office asks again for the menu's callbacks.
    /// </summary>
    private PridaLorPaneMenuWrapper parent;

    /// <summary>
    /// Version of the outlook
    /// </summary>
    private static int OutlookVersion = 0;

    // Task instance that represents the job for showing extended view window (callhistory)
    private ShowExtendedViewWindowTask extendedViewTask;

    // Task instance that represents the job for showing contact list window
    private ShowContactListWindowTask contactListTask;

    // Task instance that represents the job for showing contact list window with default call
    private ShowCallControlWindowTask callControlTask;

    /// <summary>
    /// Constructs a new PridaLorButtonWrapper.
    /// </summary>
    /// <param name="buttonId"></param>
    public PridaLorPaneButtonWrapper(String controlId, String option, PridaLorPaneMenuWrapper parentWrapper) : base(controlId)
    {
      // Only the favourites button stays usable while the client is in limited mode; every other
      // button in this menu is disabled there by onPridaLorAvailable.
      if (controlId == "ContactList_button")
      {
        allowOnLimitedMode = true;
      }
      this.controlId = controlId;
      group_name = option;
      parent = parentWrapper;
      // OutlookVersion is static, so all instances share it and normally only the first
      // constructor queries Outlook. If getOutlookVersion returns 0 because the version string was
      // empty, the field stays 0 and the next constructor tries again.
      if (OutlookVersion == 0)
      {
        OutlookVersion = getOutlookVersion();
      }
    }

    /// <summary>
    ///
    /// </summary>
    /// <param name="buttonId"></param>
    /// <param name="visible"></param>
    public PridaLorPaneButtonWrapper(String controlId, String option, PridaLorPaneMenuWrapper parentWrapper, Boolean enabled) : this(controlId, option, parentWrapper)
    {
      // Runs after the chained constructor, whose base constructor has already set enabled to
      // false, so this overrides the starting state only. The next onPridaLorAvailable,
      // onPridaLorUnavailable or onLimitedModeChangedStatus call overwrites it again.
      this.enabled = enabled;
    }

    /// <summary>
    /// <see cref="AbstractRibbonControlWrapper.getResponsibility()"/>
    /// </summary>
    /// <returns></returns>
    protected override FEATUREIDS getResponsibility()
    {
      // Every button in this menu reports the same feature, so the inherited isVisible shows or
      // hides all of them together. That check returns false when the feature lookup throws, which
      // hides the button.
      return FEATUREIDS.ExtendedViewMenu;
    }

    /// <summary>
    /// <see cref="AbstractRibbonControlWrapper.getLabel()"/>
    /// </summary>
    /// <returns></returns>
    public override string getLabel()
    {
      string res = null;
      // An id that matches no case leaves res null, so getLabel returns null for it.
      switch (controlId)
      {
        case "ChatHistory_button":
          // Order decides the label: UCV11 is tested before the UC connector registry flag. When
          // both hold, the Messages label is used, and only when neither holds does
          // LabelMyChatHistory appear.
          if (IsUCV11)
            res = AddinResources.Messages;
          else if (Registry.IsPridaLorUcConnector)
            res = AddinResources.Chat;
          else
            res = AddinResources.LabelMyChatHistory;
          break;
        case "ExtendedView_button":
          res = AddinResources.ExtendedViewButton_Label;
          break;
        case "ExtendedViewContacts_button":
          res = AddinResources.ContactButton_Label;
          break;
        case "ExtendedViewCallHistory_button":
          // Under UCV11 the call history button is labelled as Phone, matching the PhoneV11Small
          // image that getImage chooses in the same case.
          if (IsUCV11)
            res = AddinResources.Phone;
          else
            res = AddinResources.CallHistory;
          break;
        case "ExtendedViewConference_button":
          res = AddinResources.Conference;
          break;
        case "ExtendedViewVoicemail_button":
          res = AddinResources.VoiceMailButton_Label;
          break;
        case "ContactList_button":
          res = AddinResources.LabelFavorites;
          break;
        case "About_button":
          res = AddinResources.About;
          break;
        case "CallControl":
          res = AddinResources.CallControlButton_Label;
          break;
        case "ExtendedViewSurveys_button":
          res = AddinResources.Surveys;
          break;
      }
      return res;
    }
    #region Get IsUCV11 from ODC
    bool? isUCV11;

    /// <summary>
    /// Read by getLabel and getImage, so each label or image request for an affected button leads
    /// to a call into the user delegate.
    /// </summary>
    public bool IsUCV11
    {
      get
      {
        log.debug("Get IsUCV11 from ODC client");
        // The field is reassigned on every read, so it holds only the latest answer and is not
        // used as a cache; each get logs and calls the delegate again.
        isUCV11 = UserDelegateFactory.getInstance().getIsUCV11();
        // A null answer from the delegate counts as false, so the non-V11 label or image is
        // chosen.
        return isUCV11 != null && (bool)isUCV11;
      }
    }
    #endregion
    /// <summary>
    /// <see cref="AbstractRibbonControlWrapper.getImage()"/>
    /// </summary>
    /// <returns></returns>
    public override Bitmap getImage()
    {
      Bitmap res = null;
      // Covers the same ids as getLabel. An id that matches no case leaves res null.
      switch (controlId)
      {
        case "ChatHistory_button":
          if (IsUCV11)
            res = AddinResources.MessagesV11Small;
          else
            res = AddinResources.ChatHistorySmall;
          break;
        case "ExtendedView_button":
          // Unlike the other cases, this one chooses by the UC connector registry flag rather than
          // IsUCV11, and it converts an icon resource with ToBitmap instead of using a ready
          // bitmap.
          if (Registry.IsPridaLorUcConnector)
          {
            res = AddinResources.new_icon.ToBitmap();
          }
          else
          {
            res = AddinResources.new_fusion.ToBitmap();
          }
          break;
        case "ExtendedViewContacts_button":
          if (IsUCV11)
            res = AddinResources.ContactsV11Small;
          else
            res = AddinResources.ContactsSmall;
          break;
        case "ExtendedViewCallHistory_button":
          if (IsUCV11)
            res = AddinResources.PhoneV11Small;
          else
            res = AddinResources.CallHistorySmall;
          break;
        case "ExtendedViewConference_button":
          if (IsUCV11)
            res = AddinResources.ConferenceV11Small;
          else
            res = AddinResources.ConferenceSmall;
          break;
        case "ExtendedViewVoicemail_button":
          res = AddinResources.VoiceMail_32x32;
          break;
        case "ContactList_button":
          res = AddinResources.favorites;
          break;
        case "CallControl":
          res = AddinResources.Device_OfficePhone;
          break;
        case "About_button":
          res = AddinResources.sg_Info_en_32x32_32;
          break;
        case "ExtendedViewSurveys_button":
          if (IsUCV11)
          {
            res = AddinResources.SurveysV11small;
          }
          else
            res = AddinResources.Surveys_small;
          break;

      }
      return res;
    }

    /// <summary>
    /// <see cref="AbstractRibbonControlWrapper.onClick(IRibbonControl)"/>
    /// </summary>
    /// <param name="control"></param>
    public override void onClick(IRibbonControl control)
    {

      Microsoft.Office.Interop.Outlook.Application application = Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools.OutlookContext.getOutlookApplication();
      Microsoft.Office.Interop.Outlook.Explorer explorer = this.get_explorer();

      // Each case follows the same pattern: start a task only when its field is null, keep the
      // reference while it runs, and set it back to null when creating or running it throws.
      switch (controlId)
      {

        case "ChatHistory_button":
          {

            // The inner catch logs a failed run and clears extendedViewTask so that later clicks
            // can open the window again. Only exceptions from logging or
            // the null check reach the outer catch, which clears the field.
            try
            {
              // extendedViewTask is shared by the chat history, extended view, contacts, call
              // history, conference, voicemail and surveys cases. For example, clicking Contacts
              // and then Voicemail before the contacts task reports back makes the second click
              // log only, with no window request.
              if (extendedViewTask == null)
              {
                log.info("Show Extended View window (nativechat)");
                try
                {
                  // The string names the view to open, and this wrapper is passed as listener so
                  // that its callbacks later release the field.
                  extendedViewTask = new ShowExtendedViewWindowTask("nativechat", this);
                  extendedViewTask.run();
                }
                catch (Exception e)
                {
                  log.error("Error while opening Extended View window (nativechat) {0}", e);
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
              log.error("Exception while opening Extended View window (nativechat) {0}", e);
              extendedViewTask = null;
            }

            break;
          }


        case "ExtendedView_button":
          {
            try
            {
              if (extendedViewTask == null)
              {
                log.info("Show Extended View window");
                try
                {
                  // Same task type created without a view name, unlike the other extended view
                  // cases.
                  extendedViewTask = new ShowExtendedViewWindowTask(this);
                  extendedViewTask.run();
                }
                catch (Exception e)
                {
                  log.error("Error while opening Extended View window {0}", e);
                  extendedViewTask = null;
                }
              }
              else
              {
                log.debug("Extended View window has already been opened");
              }
            }
            catch (Exception e)
            {
              log.error("Exception while opening Extended View window {0}", e);
              extendedViewTask = null;
            }
            break;
          }

        case "ExtendedViewContacts_button":
          {

            try
            {
              if (extendedViewTask == null)
              {
                log.info("Show Extended View window (contacts)");
                try
                {
                  extendedViewTask = new ShowExtendedViewWindowTask("contacts", this);
                  extendedViewTask.run();
                }
                catch (Exception e)
                {
                  log.error("Error while opening Extended View window (contacts) {0}", e);
                  extendedViewTask = null;
                }
              }
              else
              {
                log.debug("Extended View window has already been opened (contacts)");
              }
            }
            catch (Exception e)
            {
              log.error("Exception while opening Extended View window (contacts) {0}", e);
              extendedViewTask = null;
            }

            break;
          }

        case "ExtendedViewCallHistory_button":
          {

            try
            {
              if (extendedViewTask == null)
              {
                log.info("Show Extended View window (callhistory)");
                try
                {
                  extendedViewTask = new ShowExtendedViewWindowTask("callhistory", this);
                  extendedViewTask.run();
                }
                catch (Exception e)
                {
                  log.error("Error while opening Extended View window (callhistory) {0}", e);
                  extendedViewTask = null;
                }
              }
              else
              {
                log.debug("Extended View window has already been opened (callhistory)");
              }
            }
            catch (Exception e)
            {
              log.error("Exception while opening Extended View window (callhistory) {0}", e);
              extendedViewTask = null;
            }
            break;
          }

        case "ExtendedViewConference_button":
          {

            try
            {
              if (extendedViewTask == null)
              {
                log.info("Show Extended View window (conferences)");
                try
                {
                  extendedViewTask = new ShowExtendedViewWindowTask("conferences", this);
                  extendedViewTask.run();
                }
                catch (Exception e)
                {
                  log.error("Error while opening Extended View window (conferences) {0}", e);
                  extendedViewTask = null;
                }
              }
              else
              {
                log.debug("Extended View window has already been opened (conferences)");
              }
            }
            catch (Exception e)
            {
              log.error("Exception while opening Extended View window (conferences) {0}", e);
              extendedViewTask = null;
            }
            break;
          }


        case "ExtendedViewVoicemail_button":
          {

            try
            {
              if (extendedViewTask == null)
              {
                log.info("Show Extended View window (voicemail)");
                try
                {
                  extendedViewTask = new ShowExtendedViewWindowTask("voicemail", this);
                  extendedViewTask.run();
                }
                catch (Exception e)
                {
                  log.error("Error while opening Extended View window (voicemail) {0}", e);
                  extendedViewTask = null;
                }
              }
              else
              {
                log.debug("Extended View window has already been opened (voicemail)");
              }
            }
            catch (Exception e)
            {
              log.error("Exception while opening Extended View window (voicemail) {0}", e);
              extendedViewTask = null;
            }
            break;
          }

        case "ContactList_button":
          {
            try
            {
              // contactListTask has its own field, so the favourites window can still be requested
              // while an extended view or call control task is pending.
              if (contactListTask == null)
              {
                log.info("Show Contact List window");
                try
                {
                  contactListTask = new ShowContactListWindowTask(this);
                  contactListTask.run();
                }
                catch (Exception e)
                {
                  log.error("Error while opening Contact List window {0}", e);
                  contactListTask = null;
                }
              }
              else
              {
                log.debug("Contact List window has already been opened");
              }
            }
            catch (Exception e)
            {
              log.error("Exception while opening Contact List window {0}", e);
              contactListTask = null;
            }
            break;
          }

        case "CallControl":
          {
            try
            {
              // callControlTask is also separate from the other two fields, so it neither blocks
              // nor is blocked by the extended view and favourites buttons.
              if (callControlTask == null)
              {
                log.info("Show Call Control window");
                try
                {
                  callControlTask = new ShowCallControlWindowTask(this);
                  callControlTask.run();
                }
                catch (Exception e)
                {
                  log.error("Error while opening Call Control window {0}", e);
                  callControlTask = null;
                }

              }
              else
              {
                log.debug("Call Control windows has already been opened");
              }
            }
            catch (Exception e)
            {
              log.error("Exception while opening Call Control window {0}", e);
              callControlTask = null;
            }

            break;
          }
        case "ExtendedViewSurveys_button":
          {
            try
            {
              if (extendedViewTask == null)
              {
                log.info("Show Extended View window (surveys)");
                try
                {
                  extendedViewTask = new ShowExtendedViewWindowTask("surveys", this);
                  extendedViewTask.run();
                }
                catch (Exception e)
                {
                  log.error("Error while opening Extended View window (surveys) {0}", e);
                  extendedViewTask = null;
                }
              }
              else
              {
                log.debug("Extended View window has already been opened (surveys)");
              }
            }
            catch (Exception e)
            {
              log.error("Exception while opening Extended View window (surveys) {0}", e);
              extendedViewTask = null;
            }
            break;
          }

      }
      // Reached after every case, including ids that match none and tasks that failed, so the
      // parent menu is refreshed on each click.
      parent.invalidateControl();
    }

    /// <summary>
    /// Gets the version of the outlook
    /// </summary>
    /// <returns> Returns the version of the Outlook </returns>
    public static int getOutlookVersion()
    {
      int out_versionCode = 0;
      // Application.Version is a dotted string; for example "16.0.0.4266" parses to a Version
      // whose Major is 16, and that is the value returned.
      var version = Globals.ThisAddIn.Application.Version;
      // A null or empty string skips parsing and leaves the result 0, which the constructor treats
      // as not yet known.
      if (!string.IsNullOrEmpty(version))
      {
        // System.Version needs two to four dot-separated numeric parts and throws otherwise, so
        // any other string makes this method throw.
        Version outlookVersion = new Version(version);
        out_versionCode = outlookVersion.Major;
      }
      return out_versionCode;
    }
    /// <summary>
    /// see <see cref="TaskExecutionListener.onExecutionFailed(Exception)" />
    /// </summary>
    /// <param name="e"></param>
    public void onExecutionFailed(Exception e)
    {
      // The callback's only argument is the exception, and one listener serves all three tasks, so
      // all fields are cleared. A failed call control task therefore also frees the extended view
      // and favourites buttons.
      log.error("Execution has failed");
      extendedViewTask = null;
      contactListTask = null;
      callControlTask = null;
    }

    /// <summary>
    /// see <see cref="TaskExecutionListener.onExecutionStopped(int)" />
    /// </summary>
    /// <param name="attempts"></param>
    public void onExecutionStopped(int attempts)
    {
      // Clears all three fields, as the other callbacks do, so after a stopped task the next click
      // on any button starts a new one; the attempt count is kept only in the log.
      log.warning("The task has been stopped after " + attempts + " attempts");
      extendedViewTask = null;
      contactListTask = null;
      callControlTask = null;
    }

    /// <summary>
    /// see <see cref="TaskExecutionListener.onExecutionSucceeded(object)" />
    /// </summary>
    /// <param name="result"></param>
    public void onExecutionSucceeded(object result)
    {
      // Success clears the fields as well, so a later click starts a fresh task instead of being
      // ignored as one that is still open.
      log.info("Get WC address - WC address received");
      extendedViewTask = null;
      contactListTask = null;
      callControlTask = null;
    }
  }
}
