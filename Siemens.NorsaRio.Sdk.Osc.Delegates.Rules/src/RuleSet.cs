namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Rules
{
	/// <summary>
	/// <see cref="RuleSet"/> represents any ruleset that is configured on the
	/// system.
	/// <para>
	/// Purpose of introducing {@RuleSet} is to provide RuleSet abstraction to
	/// Application developer, because different notification style has
	/// differing types Ex: Bus has different type of ruleset while paging station
	/// or scheduling station has different type of ruleset.
	/// The implementation of this interface has to have the following bean
	/// properties:
	/// <ul>
	///     <li>ID</li>
	///     <li>Display Name</li>
	/// </ul>
	/// </para> 
	/// </summary>

	public class RuleSet
	{
		private string idField;
		private string displayNameField;
		/// <summary>
		/// Marker stored in the display-name field of the default profile. isDefaultRule tests for
		/// it, and getDisplayName then returns DEFAULT_RULESET_NAME_STRING instead.
		/// </summary>
		private const string DEFAULT_RULESET_NAME = "_$_DefaultRuleSet";
		private const string DEFAULT_RULESET_NAME_STRING = "Default Rule Profile";

		public RuleSet(string id, string displayName)
		{
			idField = id;
			displayNameField = displayName;
		}

		/// <summary>
		/// Gets the id of current <see cref="RuleSet"/>.
		/// </summary>
		/// <returns>Id of current RuleSet.</returns>
		public string getID()
		{
			return idField;
		}

		/// <summary>
		/// Gets the display name of current <see cref="RuleSet"/>.
		/// </summary>
		/// <returns>Display name of current RuleSet.</returns>
		public string getDisplayName()
		{
			// Callers never see the stored marker for the default profile. They get "Default Rule
			// Profile", so a UI can show the display name directly.
			if (isDefaultRule())
			{
				return DEFAULT_RULESET_NAME_STRING;
			}
			return displayNameField;
		}

		/// <summary>
		/// Gets if current <see cref="RuleSet"/> is default RuleSet
		/// </summary>
		/// <returns>flag if current RuleSet is default RuleSet.</returns>
		public bool isDefaultRule()
		{
			// The default profile is recognised by its display name, not its ID. The comparison is
			// exact and case-sensitive.
			if (displayNameField == DEFAULT_RULESET_NAME)
			{
				return true;
			}
			return false;
		}

		public override bool Equals(object obj)
		{
			// Equality depends on the ID alone. Two RuleSets with the same ID but different
			// display names compare equal.
			if (obj is RuleSet && idField == ((RuleSet)obj).getID())
			{
				return true;
			}
			return false;
		}

		public override int GetHashCode()
		{
			return idField != null ? idField.GetHashCode() : 0;
		}

		public override string ToString()
		{
			return "<RuleSet Name=\"" + getDisplayName() + "\" Identifier=\"" + idField + "\" isDefaultRule=\"" +
			       isDefaultRule() + "\" /RuleSet>\n";
		}
	}
}
