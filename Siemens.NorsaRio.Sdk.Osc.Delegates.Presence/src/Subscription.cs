/*
 * Records one presence subscription: the user id, its SubscriptionStatus, and whether it was
 * transmitted or received. Getters expose only the user id and the status. The direction can be
 * seen only through ToString, which prints all three fields.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Presence
{
    public class Subscription {
	      public enum Direction {
		      TRANSMITTED,
		      RECEIVED,
		      /// <summary>
		      /// TRANSMIT has the same value as TRANSMITTED.
		      /// </summary>
		      TRANSMIT = TRANSMITTED
	      }
			
	      private SubscriptionStatus status;
	      private String userId;
	      private Direction direction;

	      public Subscription(String userId, SubscriptionStatus status, Direction direction ) {
		      this.userId = userId;
		      this.status = status;
		      this.direction = direction;
	      }

	      public String getuserId() {
		      return userId;
	      }

	      public SubscriptionStatus getStatus() {
		      return status;
	      }

	      public override String ToString() {
		      return "<Subscription>\n\" userId=\"" + userId +
				  "\" Status=\"" + status.ToString () +
				  "\" Direction=\"" + direction.ToString () + "\" </Subscription>\n";
	      }
    }
}
