/*
 * Tags a UserPresenceInfo2 with the id of the user it describes. The constructor copies the state,
 * timezone, location, note and media-state array out of the given info2 into the inherited fields.
 */
using System;
using System.Text;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Presence
{
    /* UserPresenceInfoForUser */
    public class UserPresenceInfoForUser : UserPresenceInfo2 {
	      String userIdField;

	      /// <summary>
	      /// info2 must not be null, because its getters run in the base call. The media array
	      /// reference is shared with info2, not copied.
	      /// </summary>
	      public UserPresenceInfoForUser(String userId, UserPresenceInfo2 info2): base(info2.getUserPresenceStatus(), info2.getTimezone(),
				info2.getLocation(), info2.getNote(), info2.getMediaStates() ) {
	      	this.userIdField = userId;
	      }

	      public String getUserId() {
		      return userIdField;
	      }
	      
	      public override String ToString() {
	      	StringBuilder sb = new StringBuilder();
	      	sb.Append("\n");
		      sb.Append("<UserPresenceInfoForUser>\n");
		      
		      sb.Append("<UserId>\n");
		      sb.Append(userIdField);
		      sb.Append("</UserId>\n");
		      
		      // The output places the UserId element first, then the nested UserPresenceInfo2 and
		      // UserPresenceInfo blocks.
		      sb.Append(base.ToString());
		      
		      sb.Append("</UserPresenceInfoForUser>\n");
		      
		      return sb.ToString();
	      }

    }
}
