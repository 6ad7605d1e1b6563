/*
 * Pairs a user id with that user's MediaState array, as delivered through
 * onMediaPresenceForUserChanged, and renders both as a nested tagged text block.
 */
using System;
using System.Text;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Presence
{
    /* MediaPresenceForUser */
    public class MediaPresenceForUser {

	      String      userIdField;
	      MediaState[] mediaStates;

	      public MediaPresenceForUser(String userId, MediaState[] mediaStates) {
	      	this.userIdField  = userId;
	      	// The array reference is kept as passed in, so any later change the caller makes to
	      	// its elements shows up here.
	      	this.mediaStates = mediaStates;
	      }

      public String getUserId() {
		return userIdField;
      }

      /// <summary>
      /// Returns the stored array itself rather than a copy, so callers can change its elements.
      /// </summary>
      public MediaState[] getMediaStates() {
		return mediaStates;
      }

      public override String ToString() {
      	StringBuilder sb = new StringBuilder();
      	sb.Append("\n");
         sb.Append("<MediaPresenceInfoForUser>\n");

         sb.Append("<UserId>\n");
         sb.Append(userIdField);
         sb.Append("</UserId>\n");

         sb.Append("<MediaStates>\n");
         // A null array prints NULL between the MediaStates tags instead of throwing, and an empty
         // array leaves nothing between them.
         if (mediaStates != null)
         {
            foreach (MediaState info in mediaStates)
            {
        	      sb.Append(info.ToString());
            }
         }
         else
         {
        	      sb.Append("NULL\n");
         }
         sb.Append("</MediaStates>\n");

         sb.Append("</MediaPresenceInfoForUser>\n");

         return sb.ToString();
      }
    }
}
