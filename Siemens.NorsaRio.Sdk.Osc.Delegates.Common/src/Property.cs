using System;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Common
{
	/// <summary> Provides the key to value metadata extension mechanism.</summary>

	public class Property
	{

		private String keyField;
		private String valueField;

		/// <summary>
		/// Key and value are stored as given; neither is checked, so null or duplicate keys are
		/// accepted.
		/// </summary>
		public Property(String key, String value)
		{
			this.keyField = key;
			this.valueField = value;
		}

		/// <summary> 
		/// Provides the key part of the metadata.
		/// </summary>

		public String getKey()
		{
			return keyField;
		}

		/// <summary> 
		/// Provides the value part of the metadata.
		/// </summary> 

		public String getValue()
		{
			return valueField;
		}

		public override string ToString()
		{
			// The text is not escaped; Contact.ToString joins several of these with ", " between
			// them.
			return "<Property>\n<Key>" + keyField + "</Key>\n<Value>" + valueField + "</Value>\n</Property>\n";
		}
	}
}
