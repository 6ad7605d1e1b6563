/*
 * An immutable snapshot of a user's presence: a UserPresenceState plus timezone, location and note
 * strings, all set by the constructor. UserPresenceInfo2 and UserPresenceInfoForUser2 derive from
 * it and copy these four values out of an existing instance through its getters. Their ToString
 * output embeds the block produced here.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Presence
{
    /* UserPresenceInfo */
    public class UserPresenceInfo {
	      UserPresenceState stateField;
	      String timezoneField;
	      String locationField;
	      String noteField;

	      public UserPresenceInfo(UserPresenceState state, String timezone, String location, String note) {
	      	this.stateField = state;
	      	this.timezoneField = timezone;
	      	this.locationField = location;
	      	this.noteField = note;
	      }
	      
	      /**
	       * This method returns the presence state
	       */
	      public UserPresenceState getUserPresenceStatus() {
	      	// The getter is named for status but returns the stored state.
	      	return stateField;
	      }

	      public String getLocation() {
		      return locationField;
	      }

	      public String getNote() {
		      return noteField;
	      }

	      public String getTimezone() {
		      return timezoneField;
	      }

	      public override String ToString() {
		      // A null timezone, location or note prints as empty between its quotes, because
		      // concatenation treats null as empty.
		      return  "\n<UserPresenceInfo>" + stateField.ToString () +
				  "Timezone=\"" + timezoneField + "\" Location=\"" + locationField +
				  "\" Note=\"" + noteField + "\"\n</UserPresenceInfo>\n";
	      }
    }
}
