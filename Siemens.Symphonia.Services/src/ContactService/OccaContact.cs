using static Siemens.Symphonia.Services.PresenceService.PresenceManagement31;
using System;
using System.Text;

namespace Siemens.Symphonia.Services.ContactService
{
	/// <summary>
	/// Class <see cref="OccaContact"/> implements an OpenCloudConnection contact.
	/// </summary>
	public class OccaContact
	{
		#region (Private data members)

		/// <summary>
		/// Field <see cref="m_sBusinessPhone"/> stores the business phone number.
		/// </summary>
		private string m_sBusinessPhone = string.Empty;

		/// <summary>
		/// Field <see cref="m_sDisplayName"/> stores the presentation name.
		/// </summary>
		private string m_sDisplayName = string.Empty;

		/// <summary>
		/// Field <see cref="m_sFirstName"/> stores the first name of the contact.
		/// </summary>
		private string m_sFirstName = string.Empty;

		/// <summary>
		/// Field <see cref="m_sLastName"/> stores the last name of the contact.
		/// </summary>
		private string m_sLastName = string.Empty;

		/// <summary>
		/// Field <see cref="m_sUserId"/> stores the userId of the contact.
		/// </summary>
		private string m_sUserId = string.Empty;

		/// <summary>
		/// Field <see cref="m_sWorkEmail"/> stores the email address.
		/// </summary>
		private string m_sWorkEmail = string.Empty;

		/// <summary>
		/// Field <see cref="m_sHomeEmail"/> stores the Home email address.
		/// </summary>
		private string m_sHomeEmail = string.Empty;

		/// <summary>
		/// Field <see cref="m_presenceState"/> stores the current presence state of the contact.
		/// </summary>
		private UserStatus m_presenceState = UserStatus.OSC_Unknown;

		#endregion (Private data members)

		#region (Constructors)

		/// <summary>
		/// Class constructor.
		/// </summary>
		public OccaContact()
		{
		}

		/// <summary>
		/// Class constructor.
		/// Creates a new instance of <see cref="OccaContact"/> with the specified
		/// contact data.
		/// </summary>
		/// <param name="businessPhone">Business phone number.</param>
		/// <param name="displayName">Presentation name.</param>
		/// <param name="firstName">First name of the contact.</param>
		/// <param name="lastName">Last name of the contact.</param>
		/// <param name="userId">User ID of the contact.</param>
		/// <param name="workEmail">Work email address of the contact.</param>
		/// <param name="homeEmail">Home email address of the contact.</param>
		/// <param name="presenceState">Presence state of the contact.</param>
		public OccaContact(string businessPhone, string displayName,
			string firstName, string lastName, string userId,
			string workEmail, string homeEmail,
			UserStatus presenceState)
		{
			// Arguments are stored as given, with no null check, so passing null replaces the
			// empty-string defaults and the properties then return null.
			m_sBusinessPhone = businessPhone;
			m_sDisplayName = displayName;
			m_sFirstName = firstName;
			m_sLastName = lastName;
			m_sUserId = userId;
			m_sWorkEmail = workEmail;
			m_sHomeEmail = homeEmail;
			// When built with the parameterless constructor instead, the presence state stays at
			// UserStatus.OSC_Unknown until PresenceState is set.
			m_presenceState = presenceState;
		}

		#endregion (Constructors)

		#region (Public properties)

		/// <summary>
		/// Property <see cref="BusinessPhone"/> gets or sets the business phone
		/// number of the contact.
		/// </summary>
		public string BusinessPhone
		{
			get
			{
				return m_sBusinessPhone;
			}

			// The setter accepts null, and nothing is raised when a value changes, so listeners
			// only learn of updates through OccaContactEventArgs.
			set
			{
				m_sBusinessPhone = value;
			}
		}

		/// <summary>
		/// Property <see cref="DisplayName"/> gets or sets the presentation name
		/// of the contact.
		/// </summary>
		public string DisplayName
		{
			get
			{
				return m_sDisplayName;
			}

			set
			{
				m_sDisplayName = value;
			}
		}

		/// <summary>
		/// Property <see cref="FirstName"/> gets or sets the first name
		/// of the contact.
		/// </summary>
		public string FirstName
		{
			get
			{
				return m_sFirstName;
			}

			set
			{
				m_sFirstName = value;
			}
		}

		/// <summary>
		/// Property <see cref="LastName"/> gets or sets the last name
		/// of the contact.
		/// </summary>
		public string LastName
		{
			get
			{
				return m_sLastName;
			}

			set
			{
				m_sLastName = value;
			}
		}

		/// <summary>
		/// Property <see cref="UserId"/> gets or sets the user ID
		/// of the contact.
		/// </summary>
		public string UserId
		{
			get
			{
				return m_sUserId;
			}

			set
			{
				m_sUserId = value;
			}
		}

		/// <summary>
		/// Property <see cref="WorkEmail"/> gets or sets the email address
		/// of the contact.
		/// </summary>
		public string WorkEmail
		{
			get
			{
				return m_sWorkEmail;
			}

			set
			{
				m_sWorkEmail = value;
			}
		}

		/// <summary>
		/// Property <see cref="HomeEmail"/> gets or sets the home email address
		/// of the contact.
		/// </summary>
		public string HomeEmail
		{
			get
			{
				return m_sHomeEmail;
			}

			set
			{
				m_sHomeEmail = value;
			}
		}

		/// <summary>
		/// Property <see cref="PresenceState"/> gets or sets the presence state
		/// of the contact.
		/// </summary>
		public UserStatus PresenceState
		{
			get
			{
				return m_presenceState;
			}

			// Any UserStatus value is accepted, including OSC_Unknown, which is also the default
			// for a new contact.
			set
			{
				m_presenceState = value;
			}
		}

		#endregion (Public properties)

		#region (Overrides)

		/// <summary>
		/// Method <see cref="ToString"/> overrides the default method
		/// from the base class object and returns an informational string.
		/// </summary>
		/// <returns>String in the form class name [property=value,...,property=value].</returns>
		public override string ToString()
		{
			StringBuilder sbInfo = new StringBuilder();

			// UserId is always written, even when empty, so every string starts with the same
			// prefix.
			sbInfo.Append("OccaContact [UserId=");
			sbInfo.Append(m_sUserId);
			// DisplayName is the only field left out when null or empty; the other fields always
			// appear, possibly as an empty value.
			if (!String.IsNullOrEmpty(m_sDisplayName))
			{
				sbInfo.Append(", DisplayName=");
				sbInfo.Append(m_sDisplayName);
			}
			sbInfo.Append(", FirstName=");
			sbInfo.Append(m_sFirstName);
			sbInfo.Append(", LastName=");
			sbInfo.Append(m_sLastName);
			sbInfo.Append(", BusinessPhone=");
			sbInfo.Append(m_sBusinessPhone);
			sbInfo.Append(", WorkEmail=");
			sbInfo.Append(m_sWorkEmail);
			sbInfo.Append(", HomeEmail=");
			sbInfo.Append(m_sHomeEmail);
			sbInfo.Append(", PresenceState=");
			// StringBuilder.Append on an enum writes its name, so the state shows as OSC_Unknown
			// rather than a number.
			sbInfo.Append(m_presenceState);
			sbInfo.Append("]");

			return sbInfo.ToString();
		}

		#endregion (Overrides)
	}

	/// <summary>
	/// Class <see cref="OccaContactEventArgs"/> defines the event arguments
	/// regarding OCC-contact-notifications.
	/// </summary>
	public class OccaContactEventArgs : EventArgs
	{
		/// <summary>
		/// Field <see cref="m_occaContact"/> stores the OccaContact.
		/// </summary>
		private OccaContact m_occaContact;

		#region (Constructors)

		/// <summary>
		/// Class constructor.
		/// </summary>
		/// <param name="occaContact">References the updated contact.</param>
		public OccaContactEventArgs(OccaContact occaContact)
		{
			// The reference is kept as passed, so handlers see the same contact object the sender
			// holds, and it may be null.
			m_occaContact = occaContact;
		}

		#endregion (Constructors)

		#region (Public properties)

		/// <summary>
		/// Property <see cref="Contact"/> gets the contact.
		/// </summary>
		public OccaContact Contact
		{
			get
			{
				return m_occaContact;
			}//get
		}

		#endregion (Public properties)
	}
}
