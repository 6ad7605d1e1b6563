/*
 * Declares a command type that can react to a checked state, and an abstract service base for
 * call-forwarding rules and profiles. Subclasses supply the command manager, forwarding settings,
 * voicemail number and profile list, while the base keeps the active rule and license flag.
 */
using System.Collections.Generic;
using Siemens.OptiClient.Common;
using Siemens.OptiClient.Common.Commands;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Services;
using Siemens.Symphonia.Services.RulesService;

namespace Siemens.OptiClient.RulesService
{
	public class RuleCommand : Command
	{
		public RuleCommand(string sId, int iPriority, string sText, string sTooltipText) : base(sId, iPriority, sText, sTooltipText)
		{
		}

		/// <summary>
		/// Returns false and ignores bChecked unless a subclass overrides it.
		/// </summary>
		public virtual bool ChangeChecked(bool bChecked)
		{
			return false;
		}
	}

	public abstract class RulesService : Service
	{
		/// <summary>
		/// Starts empty, so ActiveRule is not null until a caller sets null.
		/// </summary>
		private string m_sActiveRule = string.Empty;
		private bool m_bLicenseRules;

		/// <summary>
		/// Passes the same string for both name arguments and false as the last base argument.
		/// </summary>
		public RulesService(Plugin plugin) : base(plugin, "RulesService", "RulesService", false)
		{
		}

		#region Public Attributes

		public abstract CommandManager RulesManager { get; }

		public virtual bool LicenseRules { get { return m_bLicenseRules; } set { m_bLicenseRules = value; } }
		public virtual string ActiveRule { get { return m_sActiveRule; } set { m_sActiveRule = value; } }

		#endregion Public Attributes

		#region Public Methods

		public abstract void SetUpdateExtendedSettings(ForwardingSettings forwardingSettings);

		public abstract void SetSimpleForwardingSettings(ForwardingSettings forwardingSettings);

		public abstract ForwardingSettings GetForwardingSettings();

		public abstract string GetVoiceMailNumber();

		public abstract List<RuleProfileArgs> GetAllProfiles();

		/// <summary>
		/// The id is passed as given; the base class does not check it against GetAllProfiles.
		/// </summary>
		public abstract void SetProfile(string id);

		#endregion Public Methods
	}
}
