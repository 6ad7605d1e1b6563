using System;
using System.Collections.Generic;


namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Common
{
	/// <summary> 
	/// Provides all information related to a contact
	/// </summary>

	public class Contact
	{

		/// <summary> 
		/// Content Information 
		/// </summary>

		public enum ContentInfo
		{
			EMPTY_ADDRESSES = 0,
			SINGLE_ADDRESS,
			MULTIPLE_ADDRESSES
		}

		/// <summary> 
		/// Provides the Contact Id
		/// </summary>

		private ContactId contactIdField;

		/// <summary> 
		/// Provides the user id of the contact.
		/// </summary>

		private String oscUserIdOfContactField = "";

		/// <summary> 
		/// Provides the user id of the contact owner.
		/// </summary>

		private String oscUserIdOfOwnerField = "";

		/// <summary> 
		/// description is an application specific meta information. Is used only if the contact has a decorator.
		/// </summary>

		private String descriptionField = "";

		/// <summary> 
		/// decorator is the name of the contact decorator
		/// </summary>

		private String decoratorField = "";

		/// <summary> 
		/// Gives additional properties of the contact depending on the decorator.
		/// </summary>

		private Property[] decoratorPropertyField;

		/// <summary> 
		/// Provides the name of the contact.
		/// </summary>

		private Person personField;

		/// <summary> 
		/// Provides the address of the contact.
		/// </summary>

		private PostalAddress postalAddressField;

		/// <summary> 
		/// Provides the IM address of the contact.
		/// </summary>

		private List<IMAddress> imAddressListField = new List<IMAddress>();

		/// <summary> 
		/// Provides the eMail address of the contact.
		/// </summary>

		private List<EmailAddress> emailAddressListField = new List<EmailAddress>();

		/// <summary> 
		/// Provides the phone number of the contact.
		/// </summary>

		private List<PhoneAddress> phoneAddressListField = new List<PhoneAddress>();

		/// <summary> 
		/// Provides the fax number of the contact.
		/// </summary>

		private List<PhoneAddress> faxAddressListField = new List<PhoneAddress>();

		/// <summary> 
		/// Provides the sip number of the contact.
		/// </summary>

		private List<PhoneAddress> sipAddressListField = new List<PhoneAddress>();


		public Contact(String contactId)
		{
			contactIdField = new ContactId(contactId, "");
		}

		/// <summary>
		/// This overload always creates a Person with Gender.UNKNOWN and only the display name set;
		/// fax and SIP lists stay empty and the owner id stays empty.
		/// </summary>
		public Contact(String contactId, String displayName, String oscUserIdOfContact, List<IMAddress> imAddressList,
					 List<EmailAddress> emailAddressList, List<PhoneAddress> phoneAddressList)
		{
			contactIdField = new ContactId(contactId, "");

			oscUserIdOfContactField = oscUserIdOfContact;

			personField = new Person(Person.Gender.UNKNOWN, "", "", displayName, "", "", "", "");

			// A null list keeps the empty list created at declaration, so the getters return an
			// empty list rather than null for this constructor.
			if (emailAddressList != null)
			{
				// The caller's list is stored by reference, so later changes to it by the caller
				// show up in this contact.
				this.emailAddressListField = emailAddressList;
			}
			if (imAddressList != null)
			{
				this.imAddressListField = imAddressList;
			}
			if (phoneAddressList != null)
			{
				this.phoneAddressListField = phoneAddressList;
			}
		}


		/// <summary>
		/// This overload never sets the contact id, so getContactId returns null and ToString
		/// prints a NULL ContactId element.
		/// </summary>
		public Contact(String oscUserIdOfContact, String description, String decorator, Property[] decoratorProperties,
					 Person person, PostalAddress postalAddress,
					 List<IMAddress> imAddressList, List<EmailAddress> emailAddressList, List<PhoneAddress> phoneAddressList,
					 List<PhoneAddress> faxAddressList, List<PhoneAddress> sipAddressList)
		{

			oscUserIdOfContactField = oscUserIdOfContact;
			descriptionField = description;
			decoratorField = decorator;
			decoratorPropertyField = decoratorProperties;
			personField = person;
			postalAddressField = postalAddress;
			if (imAddressList != null)
			{
				this.imAddressListField = imAddressList;
			}
			if (emailAddressList != null)
			{
				this.emailAddressListField = emailAddressList;
			}
			if (phoneAddressList != null)
			{
				this.phoneAddressListField = phoneAddressList;
			}
			if (sipAddressList != null)
			{
				this.sipAddressListField = sipAddressList;
			}
			if (faxAddressList != null)
			{
				this.faxAddressListField = faxAddressList;
			}
		}


		/// <summary>
		/// Only this overload sets both the contact id and the owner id; the others leave the owner
		/// id as an empty string.
		/// </summary>
		public Contact(ContactId contactId, String oscUserIdOfContact, String oscUserIdOfOwner, String description, String decorator, Property[] decoratorProperties,
					 Person person, PostalAddress postalAddress,
					 List<IMAddress> imAddressList, List<EmailAddress> emailAddressList, List<PhoneAddress> phoneAddressList,
					 List<PhoneAddress> faxAddressList, List<PhoneAddress> sipAddressList)
		{

			contactIdField = contactId;

			oscUserIdOfContactField = oscUserIdOfContact;
			oscUserIdOfOwnerField = oscUserIdOfOwner;
			descriptionField = description;
			decoratorField = decorator;
			decoratorPropertyField = decoratorProperties;
			personField = person;
			postalAddressField = postalAddress;

			if (imAddressList != null)
			{
				this.imAddressListField = imAddressList;
			}
			if (emailAddressList != null)
			{
				this.emailAddressListField = emailAddressList;
			}
			if (phoneAddressList != null)
			{
				this.phoneAddressListField = phoneAddressList;
			}
			if (sipAddressList != null)
			{
				this.sipAddressListField = sipAddressList;
			}
			if (faxAddressList != null)
			{
				this.faxAddressListField = faxAddressList;
			}
		}

		/// <summary>
		/// Provides the contact id of the contact.
		/// </summary>
		/// <returns> Contact id of the contact. </returns> 

		public ContactId getContactId()
		{
			return this.contactIdField;
		}

		/// <summary>
		/// Provides the user id of the contact.
		/// </summary>
		/// <returns>
		/// User id of the contact.
		/// </returns> 

		public String getOSCUserIdOfContact()
		{
			return this.oscUserIdOfContactField;
		}

		/// <summary>
		/// Provides the user id of the owner of the contact.
		/// </summary>
		/// <returns> 
		/// user id of the Owner of the contact.
		///</returns>

		public String getOSCUserIdOfOwner()
		{
			return this.oscUserIdOfOwnerField;
		}

		/// <summary>
		///  Provides the description of the contact. The contact has to have a decorator to
		///  provide description.
		/// </summary>
		/// <returns> 
		/// Description of the contact.
		/// </returns>

		public String getDescription()
		{
			return this.descriptionField;
		}
		/// <summary>
		/// Provides the decorator type of the contact.
		/// </summary>
		/// <returns> 
		/// Decorator type of the contact.
		/// </returns> 

		public String getDecorator()
		{
			return this.decoratorField;
		}

		/// <summary>
		///  Provides the properties connected to the contact.
		///  The contact has to have a decorator to provide the properties.
		/// </summary>
		/// <returns>
		/// Additional properites to the contact.
		/// </returns> 

		public Property[] getDecoratorProperties()
		{
			return this.decoratorPropertyField;
		}

		/// <summary>
		///  Provides the name information of the contact.
		/// </summary>
		/// <returns>
		/// Name information of the contact.
		/// </returns> 

		public Person getPerson()
		{
			return personField;
		}

		/// <summary>
		/// Despite the name this replaces the current person; null is accepted and ToString then
		/// prints a NULL Person element.
		/// </summary>
		public void addPerson(Person person)
		{
			this.personField = person;
		}

		/// <summary>
		/// Provides the address information of the contact.
		/// </summary> 
		/// <returns>
		/// Address information of the contact.
		/// </returns>

		public PostalAddress getPostalAddress()
		{
			return postalAddressField;
		}


		public void addPostalAddress(PostalAddress postalAddress)
		{
			this.postalAddressField = postalAddress;
		}

		/// <summary>
		/// Provides the e-mail address list of the contact.
		/// </summary>  
		///  <returns>
		/// E-Mail address list of the contact.
		/// </returns>

		public List<EmailAddress> getEmailAddressList()
		{
			return this.emailAddressListField;
		}

		/// <summary>
		/// This replaces the whole list and may set it to null, which is why the count methods and
		/// ToString check for null.
		/// </summary>
		public void addEmailAddressList(List<EmailAddress> addressList)
		{
			this.emailAddressListField = addressList;
		}

		/// <summary>
		/// Provides the size of the e-mail address list of the contact.
		/// </summary>
		///  <returns> 
		/// Size of the e-mail address list of the contact.
		/// </returns> 

		public int getEmailAddressCount()
		{
			// Returns 0 for a null list so callers can loop on the count without their own null
			// check.
			if (emailAddressListField != null)
			{
				return emailAddressListField.Count;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Provides the e-mail address information of the Contact that corresponds to the given list index.
		/// </summary> 
		/// <returns> 
		/// E-Mail Address of the  contact.
		/// </returns>

		public EmailAddress getEmailAddress(int index)
		{
			// Only the upper bound is checked: an index past the end returns null, while a
			// negative index or a null list throws.
			if (index < emailAddressListField.Count)
			{
				return emailAddressListField[index];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Provides the phone number list of the contact.
		/// </summary> 
		/// <returns> 
		/// Phone number list of the contact.
		/// </returns>

		public List<PhoneAddress> getPhoneAddressList()
		{
			return this.phoneAddressListField;
		}

		/// <summary>
		/// Replaces the whole list and may set it to null; getContentInfo then reports
		/// EMPTY_ADDRESSES.
		/// </summary>
		public void addPhoneAddressList(List<PhoneAddress> addressList)
		{
			this.phoneAddressListField = addressList;
		}

		/// <summary>
		/// Provides the size of the phone number list of the contact.
		/// </summary>
		///  <returns> 
		/// Size of the phone number list of the contact.
		/// </returns> 

		public int getPhoneAddressCount()
		{
			if (phoneAddressListField != null)
			{
				return phoneAddressListField.Count;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Provides the phone number information of the contact that corresponds to the given list index.
		/// </summary>
		///  <returns> 
		/// Number of the contact.
		/// </returns> 

		public PhoneAddress getPhoneAddress(int index)
		{
			// An index past the end returns null; a negative index or a null list throws.
			if (index < phoneAddressListField.Count)
			{
				return phoneAddressListField[index];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Provides the IM address list of the contact.
		/// </summary>
		///  <returns> 
		/// IM address list of the contact.
		/// </returns>

		public List<IMAddress> getIMAddressList()
		{
			return this.imAddressListField;
		}

		public void addIMAddressList(List<IMAddress> addressList)
		{
			this.imAddressListField = addressList;
		}

		/// <summary>
		/// Provides the size of the IM address list of the contact.
		/// </summary> 
		///  <returns>
		/// Provides the size of the IM address list of the contact.
		/// </returns> 

		public int getIMAddressCount()
		{
			if (imAddressListField != null)
			{
				return imAddressListField.Count;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		///  Provides the IM address information of the contact that corresponds to the given list index.
		/// </summary> 
		/// <returns>
		///  IM address of the contact.
		/// </returns>

		public IMAddress getIMAddress(int index)
		{
			// An index past the end returns null; a negative index or a null list throws.
			if (index < imAddressListField.Count)
			{
				return imAddressListField[index];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Provides the Fax number list of the contact.
		/// </summary> 
		/// <returns> 
		/// Fax number list of the contact.
		/// </returns>

		public List<PhoneAddress> getFaxAddressList()
		{
			return this.faxAddressListField;
		}

		public void addFaxAddressList(List<PhoneAddress> addressList)
		{
			this.faxAddressListField = addressList;
		}

		/// <summary>
		/// Provides the size of the fax number list of the contact.
		/// </summary>
		///  <returns> 
		/// Size of the fax number list of the contact.
		/// </returns> 

		public int getFaxAddressCount()
		{
			if (faxAddressListField != null)
			{
				return faxAddressListField.Count;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Provides the fax number information of the contact that corresponds to the given list index.
		/// </summary>
		///  <returns> 
		/// Fax number of  the contact.
		/// </returns> 

		public PhoneAddress getFaxAddress(int index)
		{
			// An index past the end returns null; a negative index or a null list throws.
			if (index < faxAddressListField.Count)
			{
				return faxAddressListField[index];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Provides the Sip number list of the contact.
		/// </summary> 
		/// <returns>
		///  Sip number list of the contact.
		/// </returns>

		public List<PhoneAddress> getSipAddressList()
		{
			return this.sipAddressListField;
		}

		public void addSipAddressList(List<PhoneAddress> addressList)
		{
			this.sipAddressListField = addressList;
		}

		/// <summary>
		/// Provides the size of the sip number list of the contact.
		/// </summary> 
		/// <returns>
		/// Size of the sip number list of the contact. 
		/// </returns>

		public int getSipAddressCount()
		{
			if (sipAddressListField != null)
			{
				return sipAddressListField.Count;
			}
			else
			{
				return 0;
			}
		}

		/// <summary>
		/// Provides the sip number information of the contact that corresponds to the given list index.
		/// </summary> 
		/// <returns>
		/// Sip number of  the contact. 
		///</returns>

		public PhoneAddress getSipAddress(int index)
		{
			// An index past the end returns null; a negative index or a null list throws.
			if (index < sipAddressListField.Count)
			{
				return sipAddressListField[index];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// Only the phone list is counted; e-mail, IM, fax and SIP entries do not affect the
		/// result. For example, two phone numbers give MULTIPLE_ADDRESSES even with no e-mail.
		/// </summary>
		public ContentInfo getContentInfo()
		{
			if (phoneAddressListField == null || phoneAddressListField.Count == 0)
			{
				return ContentInfo.EMPTY_ADDRESSES;
			}
			else if (phoneAddressListField.Count == 1)
			{
				return ContentInfo.SINGLE_ADDRESS;
			}
			return ContentInfo.MULTIPLE_ADDRESSES;
		}


		/// <summary>
		/// Each part writes a NULL marker when absent so the dump keeps the same sections for every
		/// contact.
		/// </summary>
		public override String ToString()
		{
			int size;
			int index;
			System.Text.StringBuilder output = new System.Text.StringBuilder();
			output.Append("<Contact>");

			/**
			 * ContactId
			 */
			if (contactIdField != null)
			{
				output.Append(contactIdField.ToString());
			}
			else
			{
				output.Append("<ContactId>NULL</ContactId>\n");
			}
			output.Append("<PridaLorUserIdOfContact>" + oscUserIdOfContactField + "</PridaLorUserIdOfContact>\n");
			output.Append("<PridaLorUserIdOfOwner>" + oscUserIdOfOwnerField + "</PridaLorUserIdOfOwner>\n");
			output.Append("<Description>" + descriptionField + "</Description>\n");
			output.Append("<Decorator>" + decoratorField + "</Decorator>\n");
			output.Append("<DecoratorProperties>");
			if (decoratorPropertyField != null)
			{
				size = decoratorPropertyField.Length;
				index = 0;
				// The index counts entries so a separator goes only between items; with three
				// entries two ", " are written.
				foreach (Property entry in decoratorPropertyField)
				{
					// A null array element would throw here, since ToString is called on each
					// entry.
					output.Append(entry.ToString());
					if (index < size - 1)
					{
						output.Append(", ");
					}
					index++;
				}
			}
			else
			{
				output.Append("NULL");
			}
			output.Append("</DecoratorProperties>\n");
			if (personField != null)
			{
				output.Append(personField.ToString());
			}
			else
			{
				output.Append("<Person>NULL</Person>\n");
			}
			if (postalAddressField != null)
			{
				output.Append(postalAddressField.ToString());
			}
			else
			{
				output.Append("<PostalAddress>NULL</PostalAddress>\n");
			}

			output.Append("<EmailAddressList>\n");
			if (emailAddressListField != null)
			{
				size = emailAddressListField.Count;
				index = 0;
				foreach (EmailAddress entry in emailAddressListField)
				{
					output.Append(entry.ToString());
					if (index < size - 1)
					{
						output.Append(", ");
					}
					index++;
				}
			}
			else
			{
				output.Append("NULL");
			}
			output.Append("</EmailAddressList>\n");


			output.Append("<PhoneAddressList>\n");
			if (phoneAddressListField != null)
			{
				size = phoneAddressListField.Count;
				index = 0;
				foreach (PhoneAddress entry in phoneAddressListField)
				{
					output.Append(entry.ToString());
					if (index < size - 1)
					{
						output.Append(", ");
					}
					index++;
				}
			}
			else
			{
				output.Append("NULL");
			}
			output.Append("</PhoneAddressList>\n");

			output.Append("<IMAddressList>\n");
			if (imAddressListField != null)
			{
				size = imAddressListField.Count;
				index = 0;
				foreach (IMAddress entry in imAddressListField)
				{
					output.Append(entry.ToString());
					if (index < size - 1)
					{
						output.Append(", ");
					}
					index++;
				}
			}
			else
			{
				output.Append("NULL");
			}
			output.Append("</IMAddressList>\n");

			output.Append("<FaxAddressList>\n");
			if (faxAddressListField != null)
			{
				size = faxAddressListField.Count;
				index = 0;
				foreach (PhoneAddress entry in faxAddressListField)
				{
					output.Append(entry.ToString());
					if (index < size - 1)
					{
						output.Append(", ");
					}
					index++;
				}
			}
			else
			{
				output.Append("NULL");
			}
			output.Append("</FaxAddressList>\n");

			output.Append("<SipAddressList>\n");
			if (sipAddressListField != null)
			{
				size = sipAddressListField.Count;
				index = 0;
				foreach (PhoneAddress entry in sipAddressListField)
				{
					output.Append(entry.ToString());
					if (index < size - 1)
					{
						output.Append(", ");
					}
					index++;
				}
			}
			else
			{
				output.Append("NULL");
			}
			output.Append("</SipAddressList>\n");
			output.Append("</Contact>\n");

			return output.ToString();
		}
	}
}
