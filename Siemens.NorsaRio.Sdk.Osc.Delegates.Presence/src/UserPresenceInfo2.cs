/*
 * Extends UserPresenceInfo with an array of MediaState values. It can be built from the four
 * presence values directly, or from an existing UserPresenceInfo whose getters supply them.
 * UserPresenceInfoForUser passes its values through the first constructor.
 */
using System;
using System.Text;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Presence
{
    /* UserPresenceInfo2 */
    public class UserPresenceInfo2 : UserPresenceInfo {
	      MediaState[] mediaStatesField;

	      public UserPresenceInfo2(UserPresenceState state, String timezone,
		  String location, String note, MediaState[] mediaStates) :base(state, timezone,
		      location, note){
		      
		      mediaStatesField = mediaStates;
	      }
	      
	      /// <summary>
	      /// info is dereferenced inside the base call, so a null info throws
	      /// NullReferenceException before this body runs.
	      /// </summary>
	      public UserPresenceInfo2(UserPresenceInfo info, MediaState[] mediaStates ) :base(info.getUserPresenceStatus(), info.getTimezone(),
		      info.getLocation(), info.getNote()){
		      
		      this.mediaStatesField = mediaStates;
	      }
	      

	      /**
	       * This method returns the media states
	       */
	      public MediaState[] getMediaStates() {
		      return mediaStatesField;
	      }

	      public override String ToString() {
	      	StringBuilder sb = new StringBuilder();
	      	sb.Append("\n");
		      sb.Append("<UserPresenceInfo2>\n");
		      
		      // Embeds the base block, so the UserPresenceInfo output is nested inside the
		      // UserPresenceInfo2 element, ahead of the media states.
		      sb.Append(base.ToString());
		      
		      sb.Append("<MediaStates>\n");
		      
		      // A null array prints NULL instead of throwing.
		      if (mediaStatesField != null)
		      {
			      foreach (MediaState mediaState in mediaStatesField)
			      {
			      	sb.Append(mediaState.ToString());
	            }
	         }
	      	else
	      	{
	      		sb.Append("NULL\n");
	      	}
		      sb.Append("</MediaStates>\n");
		      
		      sb.Append("</UserPresenceInfo2>\n");
		      
		      return sb.ToString();
	      }

    }
}
