/*
 * Holds the plugin's user settings, each field seeded in the constructor and exposed through
 * properties whose Serialize attributes mark what the host persists. Several properties are views
 * of one field: DefaultInformationDisplayed and afDefaultInformationDisplayed share the location
 * setting, StandardLanguage and StandardLanguageAsInteger share the standard language, and
 * arrEnabledLanguages, EnabledLanguages and the inv_ toggles all read and edit one
 * enabled-language list. Two Outlook start-up flags have no field and forward to static host
 * properties instead. Saving goes through Write, which stores via the base class and then raises
 * OnWrite, and CreateOptionControls supplies the dialog page that edits these values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using Siemens.OptiClient.PluginIntegration.Options;
using Elmerio.Symphonia.Services.PluginIntegration;

using Siemens.OptiClient;
using Siemens.OptiClient.Serialization;

namespace Elmerio.OptiClient.PluginIntegration {
  ///<summary>
  ///	Configuration parameters for Microsoft Office plugin. 
  ///</summary>
  [CLSCompliant(true)]
  public class PluginIntegrationParameters : Parameter {

    ///<summary>	
    ///	Configuration to enable voice mail playback
    ///</summary>
    /// 
    private bool m_bEnablePlaybackOfVoiceMails;
    private bool m_bAudioConferenceRecordName;
    private bool m_bAudioConferenceModeratedConference;
    private bool m_bAudioConferenceDialoutDefault;
    private bool m_bAddVideoConference;
    private bool m_bAddWebConference;
    /// <summary>
    /// Backs both DefaultInformationDisplayed (as an int) and afDefaultInformationDisplayed (as the
    /// enum), so a change made through either is seen by the other.
    /// </summary>
    private AppointmentLocationField m_DefaultInformationDisplayed;
    private bool m_bUsePresenceSynchronization;
    private int m_iPresenceSynchronization;
    private bool m_UseDefaultConferencingOptions;
    private int m_iAppointmentGracePeriod;
    private bool m_bCallOutUserControllable;
    private CalendarLanguage m_StandardLanguage;
    /// <summary>
    /// Filled once in the constructor with every CalendarLanguage value; this class never replaces
    /// it afterwards.
    /// </summary>
    private CalendarLanguage[] m_AvailableLanguages;
    /// <summary>
    /// Shared store for the enabled languages; the standard language is added to it lazily when
    /// arrEnabledLanguages is read, not when either value is set.
    /// </summary>
    private List<CalendarLanguage> m_EnabledLanguages;
    private bool m_bShowPridalorToolbarActionsWithText;
    /// <summary>
    /// Raised by Write(PutArgs) after the base write; stays null until a handler subscribes.
    /// </summary>
    public event EventHandler<PutArgs> OnWrite = null;
    /// <summary>
    ///	Creates a new Parameter instance.
    /// </summary>
    /// 
    public PluginIntegrationParameters() {
      m_bEnablePlaybackOfVoiceMails = false;
      m_bAudioConferenceRecordName = false;
      m_bAudioConferenceModeratedConference = false;
      m_bAudioConferenceDialoutDefault = false;
      m_bAddVideoConference = false;

      m_DefaultInformationDisplayed = AppointmentLocationField.ConferenceNumberAndPIN;
      m_bAddWebConference = false;

      m_UseDefaultConferencingOptions = false;
      m_StandardLanguage = CalendarLanguage.en;
      m_bUsePresenceSynchronization = true;
      // The presence refresh and the appointment grace period both start at 60 and are stored
      // without range checks, so zero or negative values pass through unchanged.
      m_iPresenceSynchronization = 60;
      m_bCallOutUserControllable = true;
      m_iAppointmentGracePeriod = 60;

      // Enum.GetValues returns the members sorted by numeric value, so AvailableLanguages runs ca
      // (1027), cs, de, en, fr, it, pt_br, ru, zh, nl, pt, es (3082) rather than in declaration
      // order.
      var arrLanguages = (CalendarLanguage[]) Enum.GetValues(typeof(CalendarLanguage));
      m_AvailableLanguages = new CalendarLanguage[arrLanguages.Length];
      for (int i = 0; i < arrLanguages.Length; i++) {
        m_AvailableLanguages[i] = arrLanguages[i];
      }

      // Starts empty; the first read of arrEnabledLanguages or EnabledLanguages then adds the
      // standard language, en by default.
      m_EnabledLanguages = new List<CalendarLanguage>();
      m_bShowPridalorToolbarActionsWithText = true;
    }

    [Serialize(StorageRelevancy.CommonAndLocal)]
    public int AppointmentGracePeriod {
      get { return m_iAppointmentGracePeriod; }
      set { m_iAppointmentGracePeriod = value; }
    }

    /// <summary>
    /// Has no backing field and no Serialize attribute: it reads and writes a static host setting,
    /// so every instance sees and changes the same value.
    /// </summary>
    public bool StartFusionClientWithOutlook {
      get {
        return Siemens.OptiClient.OptiClient.AutoStartWithOutlook;
      }
      set {
        Siemens.OptiClient.OptiClient.AutoStartWithOutlook = value;
      }
    }

    /// <summary>
    /// Same pass-through as StartFusionClientWithOutlook, to a second static host setting.
    /// </summary>
    public bool KeepFusionClientRunningWithOutlook {
      get {
        return Siemens.OptiClient.OptiClient.AutoStartOutlookRunning;
      }
      set {
        Siemens.OptiClient.OptiClient.AutoStartOutlookRunning = value;
      }
    }

    [Serialize(StorageRelevancy.CommonAndLocal)]
    public bool EnablePlaybackOfVoiceMails {
      get {
        return m_bEnablePlaybackOfVoiceMails;
      }
      set {
        m_bEnablePlaybackOfVoiceMails = value;
      }
    }

    [Serialize(StorageRelevancy.CommonAndLocal)]
    public bool AudioConferenceRecordName {
      get {
        return m_bAudioConferenceRecordName;
      }
      set {
        m_bAudioConferenceRecordName = value;
      }
    }

    [Serialize(StorageRelevancy.CommonAndLocal)]
    public bool AudioConferenceModeratedConference {
      get {
        return m_bAudioConferenceModeratedConference;
      }
      set {
        m_bAudioConferenceModeratedConference = value;
      }
    }

    [Serialize(StorageRelevancy.CommonAndLocal)]
    public bool AudioConferenceDialoutDefault {
      get {
        return m_bAudioConferenceDialoutDefault;
      }
      set {
        m_bAudioConferenceDialoutDefault = value;
      }
    }

    [Serialize(StorageRelevancy.CommonAndLocal)]
    public bool AddVideoConference {
      get {
        return m_bAddVideoConference;
      }
      set {
        m_bAddVideoConference = value;
      }
    }

    [Serialize(StorageRelevancy.CommonAndLocal)]
    public bool CallOutUserControllable {
      get {
        return m_bCallOutUserControllable;
      }
      set {
        m_bCallOutUserControllable = value;
      }
    }

    [Serialize(StorageRelevancy.CommonAndLocal)]
    public bool AddWebConference {
      get {
        return m_bAddWebConference;
      }
      set {
        m_bAddWebConference = value;
      }
    }

    /// <summary>
    /// Integer view of the location setting for serialization; the setter casts without checking,
    /// so 5 is stored as an undefined AppointmentLocationField value and read back as 5.
    /// </summary>
    [Serialize(StorageRelevancy.CommonAndLocal)]
    public int DefaultInformationDisplayed {
      get {
        return (int) m_DefaultInformationDisplayed;
      }
      set {
        m_DefaultInformationDisplayed = (AppointmentLocationField) value;
      }
    }

    /// <summary>
    /// Typed view of the same field as DefaultInformationDisplayed.
    /// </summary>
    public AppointmentLocationField afDefaultInformationDisplayed {
      get {
        return m_DefaultInformationDisplayed;
      }
      set {
        m_DefaultInformationDisplayed = value;
      }
    }

    [Serialize(StorageRelevancy.CommonAndLocal)]
    public bool UsePresenceSynchronization {
      get {
        return m_bUsePresenceSynchronization;
      }
      set {
        m_bUsePresenceSynchronization = value;
      }
    }

    /// <summary>
    ///	Refresh timer for the presence synchronisation. 
    /// </summary>
    /// 
    [Serialize(StorageRelevancy.CommonAndLocal)]
    public int PresenceSynchronization {
      get {
        return m_iPresenceSynchronization;
      }
      set {
        m_iPresenceSynchronization = value;
      }
    }

    [Serialize(StorageRelevancy.CommonAndLocal)]
    public bool UseDefaultConferencingOptions {
      get {
        return m_UseDefaultConferencingOptions;
      }
      set {
        m_UseDefaultConferencingOptions = value;
      }
    }

    /// <summary>
    /// Serialized as the member name, e.g. "en" or "pt_br", but the setter also accepts a number.
    /// </summary>
    [Serialize(StorageRelevancy.CommonAndLocal)]
    public string StandardLanguage {
      get {
        return m_StandardLanguage.ToString();
      }
      set {
        int iID;
        // A numeric string is cast directly: "1031" gives de, while an unlisted number such as
        // "9999" is kept as an undefined value whose name then reads back as "9999".
        if (int.TryParse(value, out iID)) {
          m_StandardLanguage = (CalendarLanguage) iID;
        } else {
          // Otherwise the text must match a member name exactly, case included; Enum.Parse throws
          // ArgumentException for unknown text and ArgumentNullException for null, since
          // int.TryParse fails on null and falls through to here.
          m_StandardLanguage = (CalendarLanguage) Enum.Parse(typeof(CalendarLanguage), value);
        }
      }
    }

    /// <summary>
    /// Writes the same field as StandardLanguage, with Common relevancy only; like the other casts
    /// it accepts undefined numbers.
    /// </summary>
    [Serialize(StorageRelevancy.Common)]
    public int StandardLanguageAsInteger {
      get {
        return (int) m_StandardLanguage;
      }
      set {
        m_StandardLanguage = (CalendarLanguage) value;
      }
    }

    public CalendarLanguage[] AvailableLanguages {
      get {
        return m_AvailableLanguages;
      }
    }

    #region Enabled languages
    /// <summary>
    /// Reading makes sure the standard language is enabled by appending it to the shared list if it
    /// is missing, so this getter changes state; the array it returns is a fresh copy.
    /// </summary>
    public CalendarLanguage[] arrEnabledLanguages {
      get {
        if (!m_EnabledLanguages.Contains(m_StandardLanguage)) {
          m_EnabledLanguages.Add(m_StandardLanguage);
        }
        return m_EnabledLanguages.ToArray();
      }
      set {
        // Replaces the list with a copy of the given array; a null array throws
        // ArgumentNullException from ToList, and the standard language is not added until the next
        // read.
        m_EnabledLanguages = value.ToList();
      }
    }

    [Serialize(StorageRelevancy.Common)]
    public string EnabledLanguages {
      get {
        // Going through arrEnabledLanguages means the output always includes the standard
        // language; with en and de enabled the result is "1033,1031".
        var arrLanguages = arrEnabledLanguages.ToArray();
        var sb = new System.Text.StringBuilder();
        for (int i = 0; i < arrLanguages.Length; i++) {
          if (i != 0) sb.Append(",");
          sb.Append(((int) arrLanguages[i]).ToString());
        }
        return sb.ToString();
      }
      set {
        // Only runs of digits are taken, so any separator works and names are dropped: "1033; de,
        // 1031" yields 1033 and 1031, an empty string yields an empty list, and null throws
        // ArgumentNullException.
        string[] arrLanguages = Regex.Matches(value, "[0-9]+").Cast<Match>().Select(m => m.Value).ToArray();
        var liEnabledLanguages = new List<CalendarLanguage>();
        for (int i = 0; i < arrLanguages.Length; i++) {
          // Enum.Parse on a digit string does not require a declared member, so "42" is stored as
          // an undefined value; a number beyond the int range throws OverflowException, and
          // duplicates are kept as given.
          liEnabledLanguages.Add((CalendarLanguage) Enum.Parse(typeof(CalendarLanguage), arrLanguages[i]));
        }
        // The new list is built in full before it replaces the old one, so a parse failure part
        // way through leaves the previous languages in place.
        m_EnabledLanguages = liEnabledLanguages;
      }
    }

    /// <summary>
    /// Each inv_ property toggles one language in the shared list; the getter reads the list
    /// directly, so the standard language can read false here until arrEnabledLanguages or
    /// EnabledLanguages has been read.
    /// </summary>
    [Serialize(StorageRelevancy.CommonAndLocal)]
    public bool inv_pt_br {
      get {
        return m_EnabledLanguages.Contains(CalendarLanguage.pt_br);
      }
      set {
        // The presence check before adding means repeated true assignments do not create
        // duplicates.
        if (value) {
          if (!m_EnabledLanguages.Contains(CalendarLanguage.pt_br)) {
            m_EnabledLanguages.Add(CalendarLanguage.pt_br);
          }
        } else {
          // Clearing the standard language works here, but the next read of arrEnabledLanguages
          // puts it back.
          if (m_EnabledLanguages.Contains(CalendarLanguage.pt_br)) {
            m_EnabledLanguages.Remove(CalendarLanguage.pt_br);
          }
        }
      }
    }

    [Serialize(StorageRelevancy.CommonAndLocal)]
    public bool inv_de {
      get {
        return m_EnabledLanguages.Contains(CalendarLanguage.de);
      }
      set {
        if (value) {
          if (!m_EnabledLanguages.Contains(CalendarLanguage.de)) {
            m_EnabledLanguages.Add(CalendarLanguage.de);
          }
        } else {
          if (m_EnabledLanguages.Contains(CalendarLanguage.de)) {
            m_EnabledLanguages.Remove(CalendarLanguage.de);
          }
        }
      }
    }

    [Serialize(StorageRelevancy.CommonAndLocal)]
    public bool inv_ca {
      get {
        return m_EnabledLanguages.Contains(CalendarLanguage.ca);
      }
      set {
        if (value) {
          if (!m_EnabledLanguages.Contains(CalendarLanguage.ca)) {
            m_EnabledLanguages.Add(CalendarLanguage.ca);
          }
        } else {
          if (m_EnabledLanguages.Contains(CalendarLanguage.ca)) {
            m_EnabledLanguages.Remove(CalendarLanguage.ca);
          }
        }
      }
    }

    [Serialize(StorageRelevancy.CommonAndLocal)]
    public bool inv_nl {
      get {
        return m_EnabledLanguages.Contains(CalendarLanguage.nl);
      }
      set {
        if (value) {
          if (!m_EnabledLanguages.Contains(CalendarLanguage.nl)) {
            m_EnabledLanguages.Add(CalendarLanguage.nl);
          }
        } else {
          if (m_EnabledLanguages.Contains(CalendarLanguage.nl)) {
            m_EnabledLanguages.Remove(CalendarLanguage.nl);
          }
        }
      }
    }

    [Serialize(StorageRelevancy.CommonAndLocal)]
    public bool inv_ru {
      get {
        return m_EnabledLanguages.Contains(CalendarLanguage.ru);
      }
      set {
        if (value) {
          if (!m_EnabledLanguages.Contains(CalendarLanguage.ru)) {
            m_EnabledLanguages.Add(CalendarLanguage.ru);
          }
        } else {
          if (m_EnabledLanguages.Contains(CalendarLanguage.ru)) {
            m_EnabledLanguages.Remove(CalendarLanguage.ru);
          }
        }
      }
    }

    [Serialize(StorageRelevancy.CommonAndLocal)]
    public bool inv_pt {
      get {
        return m_EnabledLanguages.Contains(CalendarLanguage.pt);
      }
      set {
        if (value) {
          if (!m_EnabledLanguages.Contains(CalendarLanguage.pt)) {
            m_EnabledLanguages.Add(CalendarLanguage.pt);
          }
        } else {
          if (m_EnabledLanguages.Contains(CalendarLanguage.pt)) {
            m_EnabledLanguages.Remove(CalendarLanguage.pt);
          }
        }
      }
    }

    [Serialize(StorageRelevancy.CommonAndLocal)]
    public bool inv_it {
      get {
        return m_EnabledLanguages.Contains(CalendarLanguage.it);
      }
      set {
        if (value) {
          if (!m_EnabledLanguages.Contains(CalendarLanguage.it)) {
            m_EnabledLanguages.Add(CalendarLanguage.it);
          }
        } else {
          if (m_EnabledLanguages.Contains(CalendarLanguage.it)) {
            m_EnabledLanguages.Remove(CalendarLanguage.it);
          }
        }
      }
    }

    /// <summary>
    /// For en, the default standard language, clearing this is undone by the next
    /// arrEnabledLanguages read unless StandardLanguage has been changed first.
    /// </summary>
    [Serialize(StorageRelevancy.CommonAndLocal)]
    public bool inv_en {
      get {
        return m_EnabledLanguages.Contains(CalendarLanguage.en);
      }
      set {
        if (value) {
          if (!m_EnabledLanguages.Contains(CalendarLanguage.en)) {
            m_EnabledLanguages.Add(CalendarLanguage.en);
          }
        } else {
          if (m_EnabledLanguages.Contains(CalendarLanguage.en)) {
            m_EnabledLanguages.Remove(CalendarLanguage.en);
          }
        }
      }
    }

    [Serialize(StorageRelevancy.CommonAndLocal)]
    public bool inv_zh {
      get {
        return m_EnabledLanguages.Contains(CalendarLanguage.zh);
      }
      set {
        if (value) {
          if (!m_EnabledLanguages.Contains(CalendarLanguage.zh)) {
            m_EnabledLanguages.Add(CalendarLanguage.zh);
          }
        } else {
          if (m_EnabledLanguages.Contains(CalendarLanguage.zh)) {
            m_EnabledLanguages.Remove(CalendarLanguage.zh);
          }
        }
      }
    }

    [Serialize(StorageRelevancy.CommonAndLocal)]
    public bool inv_cs {
      get {
        return m_EnabledLanguages.Contains(CalendarLanguage.cs);
      }
      set {
        if (value) {
          if (!m_EnabledLanguages.Contains(CalendarLanguage.cs)) {
            m_EnabledLanguages.Add(CalendarLanguage.cs);
          }
        } else {
          if (m_EnabledLanguages.Contains(CalendarLanguage.cs)) {
            m_EnabledLanguages.Remove(CalendarLanguage.cs);
          }
        }
      }
    }

    [Serialize(StorageRelevancy.CommonAndLocal)]
    public bool inv_fr {
      get {
        return m_EnabledLanguages.Contains(CalendarLanguage.fr);
      }
      set {
        if (value) {
          if (!m_EnabledLanguages.Contains(CalendarLanguage.fr)) {
            m_EnabledLanguages.Add(CalendarLanguage.fr);
          }
        } else {
          if (m_EnabledLanguages.Contains(CalendarLanguage.fr)) {
            m_EnabledLanguages.Remove(CalendarLanguage.fr);
          }
        }
      }
    }

    [Serialize(StorageRelevancy.CommonAndLocal)]
    public bool inv_es {
      get {
        return m_EnabledLanguages.Contains(CalendarLanguage.es);
      }
      set {
        if (value) {
          if (!m_EnabledLanguages.Contains(CalendarLanguage.es)) {
            m_EnabledLanguages.Add(CalendarLanguage.es);
          }
        } else {
          if (m_EnabledLanguages.Contains(CalendarLanguage.es)) {
            m_EnabledLanguages.Remove(CalendarLanguage.es);
          }
        }
      }
    }
    #endregion

    [Serialize(StorageRelevancy.CommonAndLocal)]
    public bool ShowPridalorToolbarActionsWithText {
      get {
        return m_bShowPridalorToolbarActionsWithText;
      }
      set {
        m_bShowPridalorToolbarActionsWithText = value;
      }
    }

    /// <summary>
    ///	Creates option dialog controls for PluginIntegrationParameters.
    /// </summary>
    /// <returns>
    ///	Option dialog controls.
    /// </returns>
    public override OptionControl[] CreateOptionControls() {
      // Delegates to the protected overload with an empty machine name.
      return CreateOptionControls(string.Empty);
    }

    /// <summary>Creates option dialog controls for PluginIntegrationParameters.</summary>
    /// <returns>Option dialog controls.</returns>
    protected OptionControl[] CreateOptionControls(string sMachine) {
      var liControls = new System.Collections.ArrayList();
      // The page receives this instance, so edits made through it act on these same fields and
      // properties.
      liControls.Add(new PluginIntegrationUserInterface(this, false));
      // ArrayList.ToArray(typeof(OptionControl)) builds a one-element OptionControl[], which the
      // cast exposes as the typed array the override must return.
      return (OptionControl[]) liControls.ToArray(typeof(OptionControl));
    }

    /// <summary>
    ///	Stores the parameters and raises OnWrite.
    /// </summary>
    public void Write(PutArgs args) {
      // The base write runs first, so OnWrite handlers fire only after it returns and not at all
      // if it throws.
      base.Write();
      // The null-conditional call skips raising the event when no handler is attached.
      OnWrite?.Invoke(this, args);
    }

    public override void Write() {
      // Routes parameterless writes through the overload with a new PutArgs, so every write also
      // raises OnWrite.
      Write(new PutArgs());
    }

  }
}
