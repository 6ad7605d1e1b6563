using System;
using System.Text;
using PridaLor.Logger;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Common
{
	/// <summary>
	/// CommunicationAddress is the <c> Base type </c> for <c> PhoneAddress , EmailAddress and IMAddress </c>.
	/// </summary>

	public class CommunicationAddress
	{
		/// <summary> 
		/// Enum for the address type
		/// </summary>

		public enum AddressType
		{
			/// <summary>
			/// TYPE_ALL is a search wildcard and is only produced by getType for the name "all".
			/// </summary>
			TYPE_ALL = 0,       // For search requests this is not a real type, it means simply all available address types.
			TYPE_NOADDRESS,     //No address available
			TYPE_UNKNOWN,       //Either invalid input or type not known
			TYPE_BUSINESS,      // Main telephone number 
			TYPE_BUSINESS2,     // Second business telephone number 
			TYPE_HOME,          // First home telephone number.
			TYPE_HOME2,         // Second home telephone number.
			TYPE_MOBILE,        // Mobile telephone number.
			TYPE_MOBILE2,       // Second Mobile telephone number.
			TYPE_PRIVATE,       // Main telephone number. 
			TYPE_PRIVATE2,      // Second telephone number. 
			TYPE_CUSTOM,    	// Main telephone number.
			TYPE_CUSTOM2,    	// second telephone number.
			TYPE_FAX,			// Fax number.
			TYPE_FULL,			// Complete number that needs no further resolution.
			TYPE_PREFERRED_CALL,	// Number chosen for calls in preference to the others.
			TYPE_IM,			// Address taken from an instant messaging contact.

			// The names the callers use: AddressResolver and the phone number lists
			ALL = TYPE_ALL,
			UNKNOWN = TYPE_UNKNOWN,
			BUSINESS = TYPE_BUSINESS,
			BUSINESS2 = TYPE_BUSINESS2,
			HOME = TYPE_HOME,
			HOME2 = TYPE_HOME2,
			MOBILE = TYPE_MOBILE,
			MOBILE2 = TYPE_MOBILE2,
			PRIVATE = TYPE_PRIVATE,
			PRIVATE2 = TYPE_PRIVATE2,
			CUSTOM = TYPE_CUSTOM,
			FAX = TYPE_FAX,
			FULL = TYPE_FULL,
			// the phone number selection dialog
			AllType = TYPE_ALL,
			NoAddressType = TYPE_NOADDRESS,
			Unknown = TYPE_UNKNOWN,
			Business = TYPE_BUSINESS,
			Business2 = TYPE_BUSINESS2,
			Home = TYPE_HOME,
			Home2 = TYPE_HOME2,
			Mobile = TYPE_MOBILE,
			Mobile2 = TYPE_MOBILE2,
			Private = TYPE_PRIVATE,
			Private2 = TYPE_PRIVATE2,
			Custom = TYPE_CUSTOM,
			UseAsPreferredCall = TYPE_PREFERRED_CALL,
			// the names delegates
			BIZ = TYPE_BUSINESS,
			WORK = TYPE_BUSINESS,
			OTHER = TYPE_CUSTOM,
			Instant_Messaging = TYPE_IM,
			// the names of the Outlook add-in's tell-me-when provider
			OfficePhone = TYPE_BUSINESS,
			WorkPhone1 = TYPE_BUSINESS,
			WorkPhone2 = TYPE_BUSINESS2,
			HomePhone = TYPE_HOME,
			CellPhone1 = TYPE_MOBILE,
			CellPhone2 = TYPE_MOBILE2,
			MobilePhone1 = TYPE_MOBILE,
			Fax = TYPE_FAX,
			ATA_TelNbr1 = TYPE_CUSTOM,
			ATA_TelNbr2 = TYPE_CUSTOM2,
			ATA_TelNbr4 = TYPE_FAX,
			// the UC directory's names in the Outlook add-in's address resolvers; no own type for pager, voicemail and inbox
			WorkPhone = TYPE_BUSINESS,
			MobilePhone = TYPE_MOBILE,
			Pager = TYPE_CUSTOM,
			VoicemailPhone = TYPE_CUSTOM2,
			UnifiedInbox = TYPE_CUSTOM2,
			// the Outlook add-in's speed dial, each its own type
			BusinessFax = TYPE_FAX, BusinessMobile = TYPE_MOBILE, BusinessPrimaryFax = TYPE_CUSTOM, BusinessSecondary = TYPE_BUSINESS2,
			BusinessSecondaryFax = TYPE_CUSTOM2, HomeFax = TYPE_PRIVATE2, HomeMobile = TYPE_MOBILE2, HomeSecondary = TYPE_HOME2
		}

		private static LogDispatcher log = LogDispatcher.Instance;

		private string nameField;
		private string valueField;
		private string normalizedValueField;
		private AddressType typeField;

		/// <summary>
		/// Without an explicit type the address is marked TYPE_UNKNOWN rather than derived from the
		/// name; use getType to map a name.
		/// </summary>
		public CommunicationAddress(string name, string value, string normalizedValue)
		{
			this.nameField = name;
			this.valueField = value;
			this.normalizedValueField = normalizedValue;
			this.typeField = AddressType.TYPE_UNKNOWN;
		}

		public CommunicationAddress(AddressType type, string name, string value, string normalizedValue)
		{
			this.nameField = name;
			this.typeField = type;
			this.valueField = value;
			this.normalizedValueField = normalizedValue;
		}

		/// <summary>
		///  Provides the name of this address.
		/// </summary>
		/// <returns>
		///  Name of the address.
		///</returns>
		public string getName()
		{
			return this.nameField;
		}

		/// <summary>
		/// Provides the original string representation of this address.
		/// </summary>
		/// <returns>
		///  Original value of the address.
		///</returns>
		protected string getValue()
		{
			return this.valueField;
		}

		/// <summary>
		/// Provides the normalized string representation of this address.
		/// </summary>
		/// <returns>
		///  Normalized value of the address.
		/// </returns>
		protected string getNormalizedValue()
		{
			return this.normalizedValueField;
		}

		/// <summary>
		///  Provides the type of this address.
		/// </summary>
		///  <returns> 
		/// Type of the address.
		/// </returns>
		public AddressType getAddressType()
		{
			return this.typeField;
		}

		public override string ToString()
		{
			StringBuilder output = new StringBuilder();

			output.Append("<CommunicationAddress>\n");
			output.Append("<Name>" + nameField + "</Name>\n");
			output.Append("<Value>" + valueField + "</Value>\n");
			output.Append("<Type>" + typeField.ToString() + "</Type>\n");
			output.Append("<NormalizedValue>" + normalizedValueField + "</NormalizedValue>\n");
			output.Append("</CommunicationAddress>\n");

			return output.ToString();
		}

		/// <summary>
		/// This function removes the unwanted character in the input string.
		/// </summary>
		/// <param name="value"> Number that is to be normalized </param>
		///<returns>
		///  normalized String of the input string.
		/// </returns>
		public static string normalizeValue(string value)
		{
			log.debug("full : " + value);
			string reduced = "";
			for (int i = 0; i < value.Length; i++)
			{

				// Each character is checked as a one-character string; anything not listed falls
				// through the switch and is dropped.
				switch (value.Substring(i, 1))
				{
					case "0":
						{
							reduced = reduced + (value.Substring(i, 1));
						}
						break;
					case "1":
						{
							reduced = reduced + (value.Substring(i, 1));
						}
						break;

					case "2":
						{
							reduced = reduced + (value.Substring(i, 1));
						}
						break;

					case "3":
						{
							reduced = reduced + (value.Substring(i, 1));
						}
						break;

					case "4":
						{
							reduced = reduced + (value.Substring(i, 1));
						}
						break;

					case "5":
						{
							reduced = reduced + (value.Substring(i, 1));
						}
						break;

					case "6":
						{
							reduced = reduced + (value.Substring(i, 1));
						}
						break;

					case "7":
						{
							reduced = reduced + (value.Substring(i, 1));
						}
						break;

					case "8":
						{
							reduced = reduced + (value.Substring(i, 1));
						}
						break;

					case "9":
						{
							reduced = reduced + (value.Substring(i, 1));
						}
						break;

					case "*":
						{
							reduced = reduced + (value.Substring(i, 1));
						}
						break;
					case "#":
						{
							reduced = reduced + (value.Substring(i, 1));
						}
						break;

					case "A":
						{
							reduced = reduced + (value.Substring(i, 1));
						}
						break;
					case "B":
						{
							reduced = reduced + (value.Substring(i, 1));
						}
						break;
					case "C":
						{
							reduced = reduced + (value.Substring(i, 1));
						}
						break;
					case "D":
						{
							reduced = reduced + (value.Substring(i, 1));
						}
						break;
					case "+":
						{
							reduced = reduced + (value.Substring(i, 1));
						}
						break;
				}
			}
			log.debug("Reduced : " + reduced);

			return reduced;
		}

		/// <summary>
		/// This function removes the unwanted character in the input string. Only numbers and + are permitted
		/// </summary>
		/// <param name="value"> Number that is to be normalized </param>
		///<returns>
		///  normalized String of the input string.
		/// </returns>
		public static string normalizeValueNumberAndPlusOnly(string value)
		{
			log.debug("full : " + value);
			string reduced = "";
			for (int i = 0; i < value.Length; i++)
			{

				switch (value.Substring(i, 1))
				{
					case "0":
						{
							reduced = reduced + (value.Substring(i, 1));
						}
						break;
					case "1":
						{
							reduced = reduced + (value.Substring(i, 1));
						}
						break;

					case "2":
						{
							reduced = reduced + (value.Substring(i, 1));
						}
						break;

					case "3":
						{
							reduced = reduced + (value.Substring(i, 1));
						}
						break;

					case "4":
						{
							reduced = reduced + (value.Substring(i, 1));
						}
						break;

					case "5":
						{
							reduced = reduced + (value.Substring(i, 1));
						}
						break;

					case "6":
						{
							reduced = reduced + (value.Substring(i, 1));
						}
						break;

					case "7":
						{
							reduced = reduced + (value.Substring(i, 1));
						}
						break;

					case "8":
						{
							reduced = reduced + (value.Substring(i, 1));
						}
						break;

					case "9":
						{
							reduced = reduced + (value.Substring(i, 1));
						}
						break;
					case "+":
						{
							reduced = reduced + (value.Substring(i, 1));
						}
						break;
				}
			}
			log.debug("Reduced : " + reduced);

			return reduced;
		}

		/// <summary>
		///  This function returns the address type based on the name string.
		/// </summary>
		/// <param name="name">  Name of the address. </param>
		///<returns>
		///  AddressType -address type based on the name string 
		/// </returns>
		public static AddressType getType(string name)
		{
			AddressType type = AddressType.TYPE_UNKNOWN;
			if (!string.IsNullOrEmpty(name))
			{
				switch (name.ToLowerInvariant())
				{
					// Several address kinds share one type: business fax, business phone, e-mail
					// and IM address all map to TYPE_BUSINESS.
					case "businessfax":
					case "business":
					case "email":
					case "imaddress":
						type = AddressType.TYPE_BUSINESS;
						break;
					case "business2":
					case "email2":
						type = AddressType.TYPE_BUSINESS2;
						break;
					case "home":
						type = AddressType.TYPE_HOME;
						break;
					case "home2":
						type = AddressType.TYPE_HOME2;
						break;
					case "mobile":
						type = AddressType.TYPE_MOBILE;
						break;
					case "mobile2":
						type = AddressType.TYPE_MOBILE2;
						break;
					case "private":
						type = AddressType.TYPE_PRIVATE;
						break;
					case "private2":
						type = AddressType.TYPE_PRIVATE2;
						break;
					case "all":
						type = AddressType.TYPE_ALL;
						break;
					case "custom":
						type = AddressType.TYPE_CUSTOM;
						break;
					case "custom2":
						type = AddressType.TYPE_CUSTOM2;
						break;
					default:
						break;
				}
			}
			return type;
		}
	}
}
