using System;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Presence
{
    /* PresenceEventListener */
    public interface PresenceEventListener {
	      /// <summary>
	      /// Listener for unsolicited presence events, as opposed to PresenceCallbackListener,
	      /// which answers requests.
	      /// </summary>
	      void onPresenceInfoChanged(UserPresenceInfo info);

	      /// <summary>
	      /// Reports media state changes for the current user, with no user id.
	      /// </summary>
	      void onMediaPresenceChanged(MediaState[] mediaStates);

	      void onPresencePrompt(String subscriber);

	      /// <summary>
	      /// Carries the user id, so a single listener can tell apart changes for different users.
	      /// </summary>
	      void onPresenceInfoForUserChanged(UserPresenceInfoForUser2 userPresenceInfos);

	      /// <summary>
	      /// Carries the user id next to the media states, while onMediaPresenceChanged gives the
	      /// states alone.
	      /// </summary>
	      void onMediaPresenceForUserChanged(MediaPresenceForUser mediaPresenceInfo);
    }

    /* PresenceEventAdapter */
    public class PresenceEventAdapter : PresenceEventListener{

	      /**
	       * This callback is used in the PresenceAsyncAPICalls method onPresenceInfoChanged -
	       * has been changed for the current user.
	       */
	      public virtual void onPresenceInfoChanged(UserPresenceInfo info){}

	      /**
	       * This callback is used in the PresenceAsyncAPICalls method onMediaPresenceChanged -
	       * has been changed for the current user.
	       */
	      public virtual void onMediaPresenceChanged(MediaState[] mediaStates){}

	      /**
	       * This callback is used in the PresenceAsyncAPICalls method onPresencePrompt -
	       * has been subscribed by subscriber.
	       */
	      public virtual void onPresencePrompt(String subscriber){}

	      /**
	       * This callback is used in the PresenceAsyncAPICalls method onPresenceInfoForUserChanged -
	       * has been changed either for the current or one of the users.
	       */
	      public virtual void onPresenceInfoForUserChanged(UserPresenceInfoForUser2 userPresenceInfos){}

	      /**
	       * This callback is used in the PresenceAsyncAPICalls method onMediaPresenceForUserChanged -
	       * has been changed either for the current or one of the users.
	       */
	      public virtual void onMediaPresenceForUserChanged(MediaPresenceForUser mediaPresenceInfo){}
    }
}
