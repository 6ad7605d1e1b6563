using System;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Common
{
	/// <summary> 
	/// Defines the address information of a person or resource contact.
	/// </summary>
	public class PostalAddress
	{
		private String companyName;
		private String department;
		private String building;
		private String room;
		private String city;
		private String postalCode;
		private String street;
		private String stateOrProvince;
		private String countryCode;
		private String homeURL;

		/// <summary>
		/// All fields are stored as given, with no checks; any of them may be null and later
		/// returns null from its getter.
		/// </summary>
		public PostalAddress(String companyName, String department, String building, String room, String city, String postalCode,
					   String street, String stateOrProvince, String countryCode, String homeURL)
		{

			this.companyName = companyName;
			this.department = department;
			this.building = building;
			this.room = room;
			this.city = city;
			this.postalCode = postalCode;
			this.street = street;
			this.stateOrProvince = stateOrProvince;
			this.countryCode = countryCode;
			this.homeURL = homeURL;
		}

		/// <summary> 
		/// Provides the name of the company where the person works for.
		/// </summary> 

		public String getCompanyName()
		{
			return this.companyName;
		}

		/// <summary> 
		/// Provides the name of the department of the person.
		/// </summary> 

		public String getDepartment()
		{
			return this.department;
		}

		/// <summary> 
		/// Provides the name of the building where the person is working.
		/// </summary> 

		public String getBuilding()
		{
			return this.building;
		}

		/// <summary> 
		/// Provides the room number of the person.
		/// </summary> 

		public String getRoom()
		{
			return this.room;
		}

		/// <summary> 
		/// Provides the name of the city where the person is working.
		/// </summary> 

		public String getCity()
		{
			return this.city;
		}

		/// <summary> 
		/// Provides the postal code of the working location of the person.
		/// </summary> 

		public String getPostalCode()
		{
			return this.postalCode;
		}

		/// <summary> 
		/// Provides the street, where the person works.
		/// </summary> 

		public String getStreet()
		{
			return this.street;
		}

		/// <summary> 
		/// Provides the state or province of the person.
		/// </summary> 

		public String getStateOrProvince()
		{
			return this.stateOrProvince;
		}

		/// <summary> 
		/// Provides the country code, where the person is working.
		/// </summary> 

		public String getCountryCode()
		{
			return this.countryCode;
		}

		/// <summary> 
		/// Provides the personal home page URL of the person.
		/// </summary> 

		public String getHomeURL()
		{
			return this.homeURL;
		}

		public override string ToString()
		{
			// The department tag is spelled "Deparment" in the output, and anything that reads
			// this text relies on that spelling. Values are not escaped, so angle brackets in a
			// field break the structure of the dump.
			return "<PostalAddress>\n<CompanyName>" + companyName + "</CompanyName>\n<Deparment>" + department + "</Deparment>\n<Building>" + building + "</Building>\n<Room>" + room + "</Room>\n<City>" + city + "</City>\n<PostalCode>" + postalCode + "</PostalCode>\n<Street>" + street + "</Street>\n<StateOrProvince>" + stateOrProvince + "</StateOrProvince>\n<CountryCode>" + countryCode + "</CountryCode>\n<HomeURL>" + homeURL + "</HomeURL>\n</PostalAddress>\n";
		}
	}
}
