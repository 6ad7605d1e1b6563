/*
 * Holds a subscriber id and the Permission granted to it. Both values are set once in the
 * constructor and read back through two getters, and ToString renders them as a small tagged text
 * fragment.
 */
using System;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Presence
{
    public class ACLInfo {
	      /**
	       * ACLInfo, contains the ACL Information.
	       */

	      private Permission permission;
	      private String      subscriber;

	      public ACLInfo( String subscriber, Permission permission ) {
	      	this.subscriber = subscriber;
		      this.permission = permission;
	      }

	      public String getSubscriber() {
		      return subscriber;
	      }

	      public Permission getPermission() {
		      return permission;
	      }

	      /// <summary>
	      /// A null subscriber prints as an empty value, because string concatenation treats null
	      /// as empty.
	      /// </summary>
	      public override String ToString() {
		      return "<ACLInfo>\n\" Subscriber=\"" + subscriber +
				  "\" Permission=\"" + permission.ToString() + "\" </ACLInfo>\n" ;
	      }
    }
}
