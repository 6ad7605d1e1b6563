using System;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Common
{
	public class Person
	{

		public enum Gender
		{
			MALE = 0,
			FEMALE,
			UNKNOWN
		}

		private String salutationField = "";
		private String titleField = "";
		private String displayNameField = "";
		private String givenNameField = "";
		private String lastNameField = "";
		private String middleNameField = "";
		private String aliasField = "";
		private Gender genderField = Gender.UNKNOWN;

		/// <summary>
		/// Only the display name is set; the other name fields stay empty strings and the gender
		/// stays UNKNOWN.
		/// </summary>
		public Person(String displayName)
		{
			this.displayNameField = displayName;
		}

		/// <summary>
		/// Every field is overwritten with the argument, so passing null replaces the empty-string
		/// default with null.
		/// </summary>
		public Person(Gender gender, String salutation, String title, String displayName,
					String givenName, String lastName,
					String middleName, String alias)
		{
			this.genderField = gender;
			this.salutationField = salutation;
			this.titleField = title;
			this.displayNameField = displayName;
			this.givenNameField = givenName;
			this.lastNameField = lastName;
			this.middleNameField = middleName;
			this.aliasField = alias;
		}
		/// <summary> 
		/// Provides the salutation.
		/// </summary> 

		public String getSalutation()
		{
			return this.salutationField;
		}

		/// <summary> 
		/// Provides the title of the person.
		/// </summary> 

		public String getTitle()
		{
			return this.titleField;
		}

		/// <summary> 
		/// Provides the display name of the person.
		/// </summary> 

		public String getDisplayName()
		{
			return this.displayNameField;
		}
		/// <summary>
		/// This is the only field that can change after construction.
		/// </summary>
		public void setDisplayName(String displayName)
		{
			this.displayNameField = displayName;
		}

		/// <summary> 
		/// Provides the first name of the person.
		/// </summary> 

		public String getGivenName()
		{
			return this.givenNameField;
		}

		/// <summary> 
		/// Providers the last name of the person.
		/// </summary> 

		public String getLastName()
		{
			return this.lastNameField;
		}

		/// <summary> 
		/// Providess middle name of person.
		/// </summary> 

		public String getMiddleName()
		{
			return this.middleNameField;
		}

		/// <summary> 
		/// Provides the optional alias name of the person.
		/// </summary> 

		public String getAlias()
		{
			return this.aliasField;
		}

		/// <summary> 
		/// Provides the gender of the person.
		/// </summary> 

		public Gender getGender()
		{
			return this.genderField;
		}

		public override string ToString()
		{
			// Fields are concatenated without escaping, and null values print as empty text
			// between the tags.
			return "<Person>\n<Salutation>" + salutationField + "</Salutation>\n<Title>" + titleField + "</Title>\n<DisplayName>" + displayNameField + "</DisplayName>\n<GivenName>" + givenNameField + "</GivenName>\n<MiddleName>" + middleNameField + "</MiddleName>\n<LastName>" + lastNameField + "</LastName>\n<Alias>" + aliasField + "</Alias>\n<Gender>" + genderField.ToString() + "</Gender>\n</Person>\n";
		}
	}
}
