/*
 * Pairs a contact's id with the directory connector it came from; both are set once in the
 * constructor, read through getters and rendered by ToString as a nested tag block.
 */
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Common
{
	/// <summary> 
	/// Contact ID of a contact. Contact ID is unique in directory
	/// </summary>
	///   
	public class ContactId
	{

		private String contactId;
		private String directoryConnector;

		public ContactId(String contactId, String directoryConnector)
		{
			this.contactId = contactId;
			this.directoryConnector = directoryConnector;
		}

		public String getId()
		{
			return contactId;
		}

		public String getDirectoryConnector()
		{
			return directoryConnector;
		}

		public override String ToString()
		{
			// A null field concatenates as empty text, so a null id yields <Id></Id>.
			return "<ContactId>\n<Id>" + contactId + "</Id>\n<DirectoryConnector>" + directoryConnector + "</DirectoryConnector>\n</ContactId>\n";
		}
	}
}
