/*
 * Wraps the array of UserPresenceState values that a user may enter, as returned for the current
 * DeploymentMode. The getter hands back that same array, and ToString joins the text of every
 * state between opening and closing markers.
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
    /* SupportedUserPresenceStates */
    public class SupportedUserPresenceStates {
	      private UserPresenceState[] statesField;

	      public SupportedUserPresenceStates(UserPresenceState[] states) {
	      	statesField = states;
	      }
          
          public UserPresenceState[] getSupportedPresenceStates() {
          	return statesField;
          }

          public override String ToString() {
		      StringBuilder stateStringField = new StringBuilder();

		      // This loop has no null check, so a null array throws NullReferenceException here.
		      foreach (UserPresenceState state in statesField) {
			      stateStringField.Append(state.ToString());
		      }

		      // GetType().Name yields the runtime class name, so a subclass prints its own name.
		      return "<SupportedUserPresenceStates Type=\"" + GetType().Name +
				  "\"\n" + stateStringField.ToString()
				  + "\" /SupportedUserPresenceStates>\n";
	      }
    }
}
