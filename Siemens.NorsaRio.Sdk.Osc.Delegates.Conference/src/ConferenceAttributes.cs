/*
 * Holds the general settings of one conference and hands them back through getters without
 * checking or changing them. The settings are title, id, description, start time, duration, three
 * flags and an optional recurrence. ConferenceRecord keeps one of these, and ConferenceDelegate
 * takes one when creating or starting a conference. No setters exist, so the values stay as
 * constructed.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Conference
{
	/// <summary>
	/// Class to hold Conference attributes.
	/// </summary>
	public class ConferenceAttributes
	{
		private string titleField;
		private string conferenceIdField;
		private bool isAdhocField;
		private bool isLeaderActivatedField;
		private string descriptionField;
		private string startTimeField;
		private int durationField;
		private bool sendEmailField;

		private ConferenceOccurence occurenceField;

		/// <summary>
		/// Only this constructor sets the conference id; the other two leave it null.
		/// </summary>
		public ConferenceAttributes(string title, string conferenceId, string description,
			   string startTime, int duration, bool isLeaderActivated, bool isAdhoc,
			   bool sendEmail, ConferenceOccurence occurence)
		{
			this.titleField = title;
			this.conferenceIdField = conferenceId;
			this.isLeaderActivatedField = isLeaderActivated;
			this.isAdhocField = isAdhoc;
			this.descriptionField = description;
			this.startTimeField = startTime;
			this.durationField = duration;
			this.sendEmailField = sendEmail;
			this.occurenceField = occurence;
		}
		/// <summary>
		/// Leaves the conference id unset, so getID returns null for objects built this way.
		/// </summary>
		public ConferenceAttributes(string title, string description,
			   string startTime, int duration, bool isLeaderActivated, bool isAdhoc,
			   bool sendEmail, ConferenceOccurence occurence)
		{
			this.titleField = title;
			this.isLeaderActivatedField = isLeaderActivated;
			this.isAdhocField = isAdhoc;
			this.descriptionField = description;
			this.startTimeField = startTime;
			this.durationField = duration;
			this.sendEmailField = sendEmail;
			this.occurenceField = occurence;
		}
		/// <summary>
		/// Like the previous constructor but without recurrence: both the id and the occurrence
		/// stay null, so callers of getOccurence must allow for null.
		/// </summary>
		public ConferenceAttributes(string title, string description,
			   string startTime, int duration, bool isLeaderActivated, bool isAdhoc, bool sendEmail)
		{
			this.titleField = title;
			this.isLeaderActivatedField = isLeaderActivated;
			this.isAdhocField = isAdhoc;
			this.descriptionField = description;
			this.startTimeField = startTime;
			this.durationField = duration;
			this.sendEmailField = sendEmail;
			this.occurenceField = null;
		}

		public string getTitle()
		{
			return this.titleField;
		}
		public string getID()
		{
			return this.conferenceIdField;
		}
		public string getDescription()
		{
			return this.descriptionField;
		}
		public string getStartTime()
		{
			return this.startTimeField;
		}
		public int getDuration()
		{
			return this.durationField;
		}
		public bool isLeaderActivated()
		{
			return this.isLeaderActivatedField;
		}
		public bool isAdhoc()
		{
			return this.isAdhocField;
		}
		public bool sendEmail()
		{
			return this.sendEmailField;
		}
		public ConferenceOccurence getOccurence()
		{
			return this.occurenceField;
		}

		/// <summary>
		/// Print conference attributes.
		/// </summary>
		public override string ToString()
		{
			// Null string or object fields concatenate as empty text, so a missing occurrence
			// prints as Conference Occurence="" while a present one embeds its own ToString
			// output.
			return "<ConferenceAttributes Title=\"" + this.titleField + "\" Conference ID=\"" + this.conferenceIdField +
				   "\" Description=\"" + this.descriptionField + "\" Leader Activated=\"" + this.isLeaderActivatedField +
				   "\" Ad Hoc Conference=\"" + this.isAdhocField + "\" Starttime=\"" + this.startTimeField + "\" Duration=\"" + this.durationField +
				   "\" Send Email Notification=\"" + this.sendEmailField + "\" Conference Occurence=\"" + this.occurenceField +
				   "\" /ConferenceAttributes>\n";
		}
	}
}
