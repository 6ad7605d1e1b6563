/*
 * Groups one conference's attributes, voice part, web part and participants into a single object
 * and builds a readable text dump of them. The nested objects are stored by reference and never
 * copied, and the web part may be null.
 */
using System.Text;
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Conference
{
	/// <summary>
	/// Class to hold Conference record.
	/// </summary>
	public class ConferenceRecord
	{
		private ConferenceAttributes attributesField;
		private VoiceConference voiceConfField;
		private WebConference webConfField;
		private ConferenceParticipant[] participantsField;

		public ConferenceRecord(ConferenceAttributes attributes, VoiceConference voiceConf,
			   WebConference webConf, ConferenceParticipant[] participants)
		{
			this.attributesField = attributes;
			this.voiceConfField = voiceConf;
			this.webConfField = webConf;
			
			this.participantsField = participants;
		}

		/// <summary>
		/// For a conference without a web part; getWebConference then returns null.
		/// </summary>
		public ConferenceRecord(ConferenceAttributes attributes, VoiceConference voiceConf, ConferenceParticipant[] participants)
		{
			this.attributesField = attributes;
			this.voiceConfField = voiceConf;
			this.webConfField = null;

			this.participantsField = participants;
		}

		public ConferenceAttributes getAttributes()
		{
			return this.attributesField;
		}
		public VoiceConference getVoiceConference()
		{
			return this.voiceConfField;
		}
		public WebConference getWebConference()
		{
			return this.webConfField;
		}
		/// <summary>
		/// Returns the stored array itself, so changes to its elements are seen by this record too.
		/// </summary>
		public ConferenceParticipant[] getParticipant()
		{
			return this.participantsField;
		}

		
		/// <summary>
		/// Print conference record details.
		/// </summary>
		public override string ToString()
		{
			// Each section falls back to a NULL line when missing. The dump therefore keeps one
			// order: attributes, voice, web, then participants, wrapped in ConferenceRecord tags.
			StringBuilder printable = new StringBuilder();

			printable.Append("\n<ConferenceRecord>\n");
			if (this.attributesField != null)
			{
				printable.Append(this.attributesField.ToString());
			}
			else
			{
				printable.Append("NULL\n");
			}

			if (this.voiceConfField != null)
			{
				printable.Append(this.voiceConfField.ToString());
			}
			else
			{
				printable.Append("NULL\n");
			}

			if (this.webConfField != null)
			{
				printable.Append(this.webConfField.ToString());
			}
			else
			{
				printable.Append("NULL\n");
			}

			if (this.participantsField != null)
			{
				// An empty array adds nothing before the closing tag; a null element throws
				// NullReferenceException at this point.
				foreach(ConferenceParticipant part in this.participantsField)
				{
					printable.Append(part.ToString());
				}
			}
			else
			{
				printable.Append("NULL\n");
			}

			printable.Append("</ConferenceRecord>\n");

			return printable.ToString();
		}
	}
}
