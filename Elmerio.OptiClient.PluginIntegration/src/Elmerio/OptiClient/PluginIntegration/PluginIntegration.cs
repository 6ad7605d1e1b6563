/*
 * Translates plugin settings between a flat text format exchanged with a remote adapter and the
 * properties of a PluginIntegrationParameters object. Each setting travels as "Key:Value", and
 * pairs are separated by ';'. Each value goes through Convert.ToBase64 on the way out and
 * Convert.FromBase64 on the way in. FromRemoteAdapterString picks one of three parsers by plugin
 * name, which write the decoded values into the shared m_param, then calls m_param.Write with a
 * reply PutArgs and saves the config. ToRemoteAdapterString reads the same m_param back into a
 * string, and OnSettingsChanged, subscribed to m_param.OnWrite, republishes those write events
 * through SettingsChanged.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.Base;
using System.Text;
using Elmerio.Symphonia.Services.PluginIntegration;
using Convert = Siemens.Runtime.Convert;

namespace Elmerio.OptiClient.PluginIntegration
{
	/// <summary>
	/// Adapter for the IOutlookConfiguration conversions; all of its state lives in the parameters
	/// object passed to the constructor.
	/// </summary>
	[CLSCompliant(false)]
	[Siemens.OptiClient.Serialization.ParameterAttribute(typeof(PluginIntegrationParameters))]
	[PluginIntegrationDescription]
	public class PluginIntegration : Siemens.OptiClient.Plugins.Adapters.Adapter, IOutlookConfiguration
	{
		/// <summary>
		/// Raised by OnSettingsChanged with the PutArgs it received; with no subscriber the
		/// notification is only traced.
		/// </summary>
		public event EventHandler<PutArgs> SettingsChanged = null;

		/// <summary>
		/// Shared by every method: the parsers write into it, ToRemoteAdapterString reads from it,
		/// and its OnWrite event drives SettingsChanged.
		/// </summary>
		private PluginIntegrationParameters m_param = null;

		#region lifecycle

		public PluginIntegration(PluginIntegrationParameters param) :
			base(param)
		{
			// The next statement dereferences this field, so param must not be null.
			m_param = param;

			// register settings changed event handler
			m_param.OnWrite += new EventHandler<PutArgs>(OnSettingsChanged);
		}

		#endregion

		#region methods

		/// <summary>
		/// For any plugin name other than Outlook, ActiveDirectory and Notes, returns false without
		/// touching m_param, writing or saving. For those three, the matching parser fills m_param,
		/// a reply is written, the config is saved and true is returned. A parse exception
		/// propagates before Write and Save, and settings assigned before the failing entry stay on
		/// m_param.
		/// </summary>
		public bool FromRemoteAdapterString(PluginName pluginName, string pluginConfiguration)
		{
			switch (pluginName)
			{
				case PluginName.Outlook:
					CalendarPluginStringToObject(pluginConfiguration);
					break;

				case PluginName.ActiveDirectory:
					FusionPluginStringToObject(pluginConfiguration);
					break;

				case PluginName.Notes:
					FusionNotesPluginStringToObject(pluginConfiguration);
					break;

				default:
					return false;
			}

			// The reply records which plugin's configuration was applied and marks it as a
			// successful answer to the incoming put.
			PutArgs e = new PutArgs();
			e.pluginName = pluginName;

			// affirm posssitive return status
			e.putSucceeded = true;

			// replying to remote adapter
			e.replyingToPUT = true;

			// send response to remote adapter
			m_param.Write(e);
			// Reached only after every entry parsed and the reply was written.
			Siemens.OptiClient.Config.Config.Save();

			return true;
		}

		/// <summary>
		/// Parses the ActiveDirectory format. Empty segments are kept, so a trailing ';' or any
		/// segment without ':' makes parameter[1] throw IndexOutOfRangeException. Unknown keys are
		/// skipped, and null input leaves m_param unchanged.
		/// </summary>
		private void FusionPluginStringToObject(string pluginConfiguration)
		{
			if (pluginConfiguration == null)
				return;

			string[] parameters = pluginConfiguration.Split(new char[] { ';' });

			for (int i = 0; i < parameters.Length; i++)
			{
				string[] parameter = parameters[i].Split(new char[] { ':' });
				// Only the value is decoded; the key is matched as plain text. Any further ':' in
				// a segment splits into parameter[2] and beyond, which are ignored.
				parameter[1] = Convert.FromBase64(parameter[1]);

				switch (parameter[0])
				{
					// start Pridalor Fusion client automatically with Outlook
					case "StartFusionClientAutomatically":
						// Flags are numeric: a decoded "0" gives false, any other integer such as
						// "1" or "-3" gives true, and non-numeric text throws FormatException from
						// Int32.Parse.
						m_param.KeepFusionClientRunningWithOutlook = (Int32.Parse(parameter[1]) == 0) ? false : true;
						break;

					// keep pridalor fusion client running with outlook
					case "KeepFusionClientRunningWithOutlook":
						m_param.KeepFusionClientRunningWithOutlook = (Int32.Parse(parameter[1]) == 0) ? false : true;
						break;

					// enables/disables playback of voice mails
					case "EnablePlaybackOfVoiceMails":
						m_param.EnablePlaybackOfVoiceMails = (Int32.Parse(parameter[1]) == 0) ? false : true;
						break;
				}
			}
		}

		/// <summary>
		/// Parses the Notes format, in which flags are words rather than digits. RemoveEmptyEntries
		/// drops empty segments, so the trailing ';' that ToRemoteAdapterString writes for Notes is
		/// accepted; a non-empty segment without ':' still throws on parameter[1].
		/// </summary>
		private void FusionNotesPluginStringToObject(string pluginConfiguration)
		{
			if (pluginConfiguration == null)
				return;

			string[] parameters = pluginConfiguration.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);

			for (int i = 0; i < parameters.Length; i++)
			{
				string[] parameter = parameters[i].Split(new char[] { ':' });
				parameter[1] = Convert.FromBase64(parameter[1]);
				Siemens.Diagnostics.Trace.WriteLine(parameter[1], "LFI-TEST");

				switch (parameter[0])
				{
					case "CallOut":
						// The comparison ignores case: "true", "True" and "TRUE" give true, while
						// anything else, including "1", gives false and never throws.
						m_param.AudioConferenceDialoutDefault = (parameter[1].ToUpperInvariant().Equals("TRUE")) ? true : false;
						break;

					case "OneClickConference":
						m_param.UseDefaultConferencingOptions = (parameter[1].ToUpperInvariant().Equals("TRUE")) ? true : false;
						break;

					case "ToolbarShowTextNextToIcons":
						m_param.ShowPridalorToolbarActionsWithText = (parameter[1].ToUpperInvariant().Equals("TRUE")) ? true : false;
						break;

					case "AddWebConference":
						m_param.AddWebConference = (parameter[1].ToUpperInvariant().Equals("TRUE")) ? true : false;
						break;

					case "AddVideoConference":
						m_param.AddVideoConference = (parameter[1].ToUpperInvariant().Equals("TRUE")) ? true : false;
						break;

					case "StartFusionClientAutomatically":
						m_param.KeepFusionClientRunningWithOutlook = (parameter[1].ToUpperInvariant().Equals("TRUE")) ? true : false;
						break;

					case "KeepFusionClientRunning":
						m_param.KeepFusionClientRunningWithOutlook = (parameter[1].ToUpperInvariant().Equals("TRUE")) ? true : false;
						break;

					case "NameRecording":
						m_param.AudioConferenceRecordName = (parameter[1].ToUpperInvariant().Equals("TRUE")) ? true : false;
						break;

					case "UsePresence":
						m_param.UsePresenceSynchronization = (parameter[1].ToUpperInvariant().Equals("TRUE")) ? true : false;
						break;

					case "ModeratedConference":
						m_param.AudioConferenceModeratedConference = (parameter[1].ToUpperInvariant().Equals("TRUE")) ? true : false;
						break;

					case "InvitationLcid":
						// Integer entries still go through Int32.Parse, so a non-numeric value
						// throws FormatException even though the word flags never do.
						m_param.StandardLanguageAsInteger = Int32.Parse(parameter[1]);
						break;

					case "ExecutionDelay":
						m_param.PresenceSynchronization = Int32.Parse(parameter[1]);
						break;
				}
			}
		}

		/// <summary>
		/// Parses the Outlook calendar format. Like the ActiveDirectory parser it keeps empty
		/// segments, so each segment needs a ':'. Unknown keys are ignored, such as
		/// AvailableLanguages, which ToRemoteAdapterString sends.
		/// </summary>
		private void CalendarPluginStringToObject(string pluginConfiguration)
		{
			if (pluginConfiguration == null)
				return;

			string[] parameters = pluginConfiguration.Split(new char[] { ';' });

			for (int i = 0; i < parameters.Length; i++)
			{
				string[] parameter = parameters[i].Split(new char[] { ':' });
				parameter[1] = Convert.FromBase64(parameter[1]);

				switch (parameter[0])
				{
					case "AppointmentGracePeriod":
						m_param.AppointmentGracePeriod = Int32.Parse(parameter[1]);
						break;
					case "AudioConferenceRecordName":
						m_param.AudioConferenceRecordName = (Int32.Parse(parameter[1]) == 0) ? false : true;
						break;
					case "AudioConferenceModeratedConference":
						m_param.AudioConferenceModeratedConference = (Int32.Parse(parameter[1]) == 0) ? false : true;
						break;
					case "AudioConferenceDialoutDefault":
						m_param.AudioConferenceDialoutDefault = (Int32.Parse(parameter[1]) == 0) ? false : true;
						break;
					case "AddVideoConference":
						m_param.AddVideoConference = (Int32.Parse(parameter[1]) == 0) ? false : true;
						break;
					case "CallOutUserControllable":
						m_param.CallOutUserControllable = (Int32.Parse(parameter[1]) == 0) ? false : true;
						break;
					case "AddWebConference":
						m_param.AddWebConference = (Int32.Parse(parameter[1]) == 0) ? false : true;
						break;
					case "DefaultInformationDisplayed":
						// Enum.Parse accepts a member name, compared case-sensitively, or a
						// numeric value as text; an unknown name throws ArgumentException.
						m_param.afDefaultInformationDisplayed = (AppointmentLocationField)Enum.Parse(typeof(AppointmentLocationField), parameter[1]);
						break;
					case "UsePresenceSynchronization":
						m_param.UsePresenceSynchronization = (Int32.Parse(parameter[1]) == 0) ? false : true;
						break;
					// Both key spellings set the same property; ToRemoteAdapterString writes the
					// Interval spelling.
					case "PresenceSynchronization":
					case "PresenceSynchronizationInterval":
						m_param.PresenceSynchronization = Int32.Parse(parameter[1]);
						break;
					case "UseDefaultConferencingOptions":
						m_param.UseDefaultConferencingOptions = (Int32.Parse(parameter[1]) == 0) ? false : true;
						break;
					case "StandardLanguage":
						m_param.StandardLanguageAsInteger = Int32.Parse(parameter[1]);
						break;
					case "EnabledLanguages":
						// Stored as the decoded text without splitting; on the way out this key
						// carries a comma list of integer language values.
						m_param.EnabledLanguages = parameter[1];
						break;
				}
			}
		}

		/// <summary>
		/// Builds the outgoing string for the given plugin from m_param. Outlook and
		/// ActiveDirectory encode flags as 1/0 and put no ';' after the last pair. Notes encodes
		/// flags as "true"/"false" and ends every pair, including the last, with ';'.
		/// </summary>
		public string ToRemoteAdapterString(PluginName pluginName)
		{
			StringBuilder strConfiguration = new StringBuilder();

			switch (pluginName)
			{
				case PluginName.Outlook:
					{
						// Joins the language values as integers with commas: an array holding
						// values 7 and 12 gives "7,12", and an empty array gives "". The whole
						// list is then encoded as one value.
						StringBuilder strAvailableLanguages = new StringBuilder();
						for (int i = 0; i < m_param.AvailableLanguages.Length; i++)
						{
							CalendarLanguage lang = m_param.AvailableLanguages[i];
							if (i > 0)
								strAvailableLanguages.Append(',');
							strAvailableLanguages.Append((Int32)lang);
						}

						StringBuilder strEnabledLanguages = new StringBuilder();
						for (int i = 0; i < m_param.arrEnabledLanguages.Length; i++)
						{
							CalendarLanguage lang = m_param.arrEnabledLanguages[i];
							if (i > 0)
								strEnabledLanguages.Append(',');
							strEnabledLanguages.Append((Int32)lang);
						}

						// Example: a true AudioConferenceRecordName appends the key, then the
						// encoded text "1", then ';'.
						strConfiguration.Append("AudioConferenceRecordName:");
						strConfiguration.Append(Convert.ToBase64(((m_param.AudioConferenceRecordName) ? 1 : 0).ToString()));
						strConfiguration.Append(";");

						strConfiguration.Append("AudioConferenceModeratedConference:");
						strConfiguration.Append(Convert.ToBase64(((m_param.AudioConferenceModeratedConference) ? 1 : 0).ToString()));
						strConfiguration.Append(";");

						strConfiguration.Append("AudioConferenceDialoutDefault:");
						strConfiguration.Append(Convert.ToBase64(((m_param.AudioConferenceDialoutDefault) ? 1 : 0).ToString()));
						strConfiguration.Append(";");

						strConfiguration.Append("AddVideoConference:");
						strConfiguration.Append(Convert.ToBase64(((m_param.AddVideoConference) ? 1 : 0).ToString()));
						strConfiguration.Append(";");

						strConfiguration.Append("AddWebConference:");
						strConfiguration.Append(Convert.ToBase64(((m_param.AddWebConference) ? 1 : 0).ToString()));
						strConfiguration.Append(";");

						strConfiguration.Append("DefaultInformationDisplayed:");
						// Written with ToString; CalendarPluginStringToObject reads this key back
						// with Enum.Parse.
						strConfiguration.Append(Convert.ToBase64((m_param.DefaultInformationDisplayed).ToString()));
						strConfiguration.Append(";");

						strConfiguration.Append("UsePresenceSynchronization:");
						// This value is converted to 1/0 like the flags around it.
						strConfiguration.Append(Convert.ToBase64(((m_param.UsePresenceSynchronization) ? 1 : 0).ToString()));
						strConfiguration.Append(";");

						strConfiguration.Append("PresenceSynchronizationInterval:");
						strConfiguration.Append(Convert.ToBase64((m_param.PresenceSynchronization).ToString()));
						strConfiguration.Append(";");

						strConfiguration.Append("UseDefaultConferencingOptions:");
						strConfiguration.Append(Convert.ToBase64(((m_param.UseDefaultConferencingOptions) ? 1 : 0).ToString()));
						strConfiguration.Append(";");

						strConfiguration.Append("StandardLanguage:");
						strConfiguration.Append(Convert.ToBase64((m_param.StandardLanguageAsInteger).ToString()));
						strConfiguration.Append(";");

						strConfiguration.Append("AvailableLanguages:");
						strConfiguration.Append(Convert.ToBase64(strAvailableLanguages.ToString()));
						strConfiguration.Append(";");

						strConfiguration.Append("EnabledLanguages:");
						strConfiguration.Append(Convert.ToBase64(strEnabledLanguages.ToString()));
						strConfiguration.Append(";");

						strConfiguration.Append("AppointmentGracePeriod:");
						strConfiguration.Append(Convert.ToBase64((m_param.AppointmentGracePeriod).ToString()));
						strConfiguration.Append(";");

						strConfiguration.Append("CallOutUserControllable:");
						// As the last Outlook entry it has no ';' after it, because
						// CalendarPluginStringToObject would throw on an empty trailing segment.
						strConfiguration.Append(Convert.ToBase64(((m_param.CallOutUserControllable) ? 1 : 0).ToString()));
					}
					break;

				case PluginName.Notes:
					{
						StringBuilder strAvailableLanguages = new StringBuilder();
						for (int i = 0; i < m_param.AvailableLanguages.Length; i++)
						{
							CalendarLanguage lang = m_param.AvailableLanguages[i];
							if (i > 0)
								strAvailableLanguages.Append(',');
							strAvailableLanguages.Append((Int32)lang);
						}

						StringBuilder strEnabledLanguages = new StringBuilder();
						for (int i = 0; i < m_param.arrEnabledLanguages.Length; i++)
						{
							CalendarLanguage lang = m_param.arrEnabledLanguages[i];
							if (i > 0)
								strEnabledLanguages.Append(',');
							strEnabledLanguages.Append((Int32)lang);
						}

						strConfiguration.Append("NameRecording:");
						// Flags here go out as "true"/"false", matching the word comparison in
						// FusionNotesPluginStringToObject rather than the 1/0 form used for the
						// other plugins.
						strConfiguration.Append(Convert.ToBase64(((m_param.AudioConferenceRecordName) ? "true" : "false").ToString()));
						strConfiguration.Append(";");

						strConfiguration.Append("ModeratedConference:");
						strConfiguration.Append(Convert.ToBase64(((m_param.AudioConferenceModeratedConference) ? "true" : "false").ToString()));
						strConfiguration.Append(";");

						strConfiguration.Append("CallOut:");
						strConfiguration.Append(Convert.ToBase64(((m_param.AudioConferenceDialoutDefault) ? "true" : "false").ToString()));
						strConfiguration.Append(";");

						strConfiguration.Append("AddVideoConference:");
						strConfiguration.Append(Convert.ToBase64(((m_param.AddVideoConference) ? "true" : "false").ToString()));
						strConfiguration.Append(";");

						strConfiguration.Append("AddWebConference:");
						strConfiguration.Append(Convert.ToBase64(((m_param.AddWebConference) ? "true" : "false").ToString()));
						strConfiguration.Append(";");

						strConfiguration.Append("UsePresence:");
						strConfiguration.Append(Convert.ToBase64(((m_param.UsePresenceSynchronization) ? "true" : "false").ToString()));
						strConfiguration.Append(";");

						strConfiguration.Append("ExecutionDelay:");
						// This is the PresenceSynchronization value that the Outlook string sends
						// as PresenceSynchronizationInterval, here under the Notes key name.
						strConfiguration.Append(Convert.ToBase64((m_param.PresenceSynchronization).ToString()));
						strConfiguration.Append(";");

						strConfiguration.Append("ToolbarShowTextNextToIcons:");
						strConfiguration.Append(Convert.ToBase64(((m_param.ShowPridalorToolbarActionsWithText) ? "true" : "false").ToString()));
						strConfiguration.Append(";");

						strConfiguration.Append("InvitationLcid:");
						// The Notes parser maps InvitationLcid back to StandardLanguageAsInteger.
						strConfiguration.Append(Convert.ToBase64((m_param.StandardLanguageAsInteger).ToString()));
						strConfiguration.Append(";");

						strConfiguration.Append("OneClickConference:");
						strConfiguration.Append(Convert.ToBase64(((m_param.UseDefaultConferencingOptions) ? "true" : "false").ToString()));
						strConfiguration.Append(";");

						strConfiguration.Append("StartFusionClientAutomatically:");
						strConfiguration.Append(Convert.ToBase64(((m_param.KeepFusionClientRunningWithOutlook) ? "true" : "false").ToString()));
						strConfiguration.Append(";");

						strConfiguration.Append("KeepFusionClientRunningWithOutlook:");
						strConfiguration.Append(Convert.ToBase64(((m_param.KeepFusionClientRunningWithOutlook) ? "true" : "false").ToString()));
						// The trailing ';' is accepted because the Notes parser drops empty
						// segments.
						strConfiguration.Append(";");
					}
					break;

				case PluginName.ActiveDirectory:
					{
						strConfiguration.Append("StartFusionClientAutomatically:");
						strConfiguration.Append(Convert.ToBase64(((m_param.KeepFusionClientRunningWithOutlook) ? 1 : 0).ToString()));
						strConfiguration.Append(";");

						strConfiguration.Append("KeepFusionClientRunningWithOutlook:");
						strConfiguration.Append(Convert.ToBase64(((m_param.KeepFusionClientRunningWithOutlook) ? 1 : 0).ToString()));
						strConfiguration.Append(";");

						strConfiguration.Append("EnablePlaybackOfVoiceMails:");
						// No ';' follows the last entry, because FusionPluginStringToObject keeps
						// empty segments.
						strConfiguration.Append(Convert.ToBase64(((m_param.EnablePlaybackOfVoiceMails) ? 1 : 0).ToString()));
					}
					break;

				// Unknown plugin names yield null rather than an empty string, so callers must
				// check for it.
				default: return null;
			}

			return strConfiguration.ToString();
		}

		/// <summary>
		/// Handler attached to m_param.OnWrite in the constructor. It forwards the same PutArgs
		/// unchanged, with this adapter as sender.
		/// </summary>
		public void OnSettingsChanged(object sender, PutArgs e)
		{
			Trace.Write("entered SettingsChanged", "PLINT");

			// With no subscribers the event field is null and invoking it would throw
			// NullReferenceException, so only the entry trace is written.
			if (SettingsChanged != null) //only trigger if means are in place
			{
				Trace.Write("settings changed -> sending to remote adapter", "PLINT");
				SettingsChanged(this, e); // trigger event
			}
		}

		#endregion
	}
}
