/*
 * Tags a plain UserPresenceInfo, which carries no media states, with a user id.
 * PresenceEventListener.onPresenceInfoForUserChanged receives this type.
 */
using System;
using System.Text;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Presence
{
    /* UserPresenceInfoForUser2 */
    public class UserPresenceInfoForUser2 : UserPresenceInfo {
	      String userIdField;
	      
	      /// <summary>
	      /// info must not be null. A UserPresenceInfo2 can be passed, but only its four base
	      /// values are copied and its media states are dropped.
	      /// </summary>
	      public UserPresenceInfoForUser2(String userId, UserPresenceInfo info ) : base(info.getUserPresenceStatus(), info.getTimezone(), info.getLocation(), info.getNote()){
		      this.userIdField = userId;
	      }

	      public String getUserId() {
		      return userIdField;
	      }
	      
	      public override String ToString() {
	      	StringBuilder sb = new StringBuilder();
	      	sb.Append("\n");
	      	sb.Append("<UserPresenceInfoForUser2>\n");
	      	
	      	sb.Append("<UserId>\n");
	      	sb.Append(userIdField);
	      	sb.Append("</UserId>\n");
		      
		      // The base block follows the UserId element.
		      sb.Append(base.ToString());
		      
		      sb.Append("</UserPresenceInfoForUser2>\n");
		      
		      return sb.ToString();
	      }
    }
}
