using System;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Common
{
	/// <summary> 
	/// Provides information about the media state of a person or resource contact
	/// </summary>


	public class MediaState
	{
		private int idField;
		private string nameField;

		public MediaState(int id, string name)
		{
			this.idField = id;
			this.nameField = name;
		}

		/// <summary> 
		/// Returns the ID of the MediaState.
		/// </summary>

		public int getID()
		{
			return idField;
		}

		/// <summary> 
		/// Returns the name of the MediaState.
		/// </summary>

		public String getName()
		{
			return nameField;
		}

		/// <summary>
		/// Equality compares only the id, so two states with the same id and different names are
		/// equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (obj is MediaState && this.idField == ((MediaState)obj).getID())
			{
				return true;
			}
			else
			{
				return false;
			}
		}

		/// <summary>
		/// Returns the id so the hash code agrees with Equals, which also uses only the id.
		/// </summary>
		public override int GetHashCode()
		{
			return idField;
		}

		public override string ToString()
		{
			// GetType here is the object's own type, so a subclass puts its own type name before
			// the state name.
			return "<MediaState Name=\"" + GetType().Name + "." + nameField + "\" Identifier=\"" + idField.ToString() + "\" /MediaState>\n";
		}

	}
}
