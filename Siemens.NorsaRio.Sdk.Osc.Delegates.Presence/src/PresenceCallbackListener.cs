using System;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Presence
{
    /* PresenceCallbackListener */
    public interface PresenceCallbackListener : CommonCallbackListener {
	      /// <summary>
	      /// Every method takes the context object passed in with the request, so a caller can
	      /// match each result to the call that made it.
	      /// </summary>
	      void onShowAccessControlListWindow(ExecutionResult result, object context);

	      void onShowPresenceConfigurationWindow(ExecutionResult result, object context);

	      void onShowStatusTextWindow(ExecutionResult result, object context);

	      void onShowPresenceLocationWindow(ExecutionResult result, object context);

	      /// <summary>
	      /// The mode comes back together with the result so the caller can tell which deployment a
	      /// set of states belongs to.
	      /// </summary>
	      void onGetDeploymentMode(ExecutionResult result, DeploymentMode mode, object context);

	      /// <summary>
	      /// Also reports the deployment mode, because the set of supported states depends on it.
	      /// </summary>
	      void onGetSupportedPresenceStates(ExecutionResult result, SupportedUserPresenceStates states,
	          DeploymentMode mode, object context);

	      void onSetLocation(ExecutionResult result, object context);

	      void onSetPresenceState(ExecutionResult result, object context);

	      void onSetNote(ExecutionResult result, object context);

	      void onSetTimezone(ExecutionResult result, object context);

	      void onGetPresenceInfo(ExecutionResult result, UserPresenceInfo info, object context);

	      /// <summary>
	      /// The info2 variant also carries media states, and answers the getPresenceInfo2 request.
	      /// </summary>
	      void onGetPresenceInfo2(ExecutionResult result, UserPresenceInfo2 info, object context);

	      /// <summary>
	      /// Gives one entry per user, each tagged with its own user id, since a single request can
	      /// cover several users.
	      /// </summary>
	      void onGetPresenceInfoForUser(ExecutionResult result, UserPresenceInfoForUser[] infos, object context);

	      /// <summary>
	      /// Two onSubscribe overloads exist, one for the single-user request and one for the list
	      /// request that returns user ids; an implementer must override the one that matches the
	      /// call made.
	      /// </summary>
	      void onSubscribe(ExecutionResult result, object context);

	      /// <summary>
	      /// Gets back the string array that the list form of subscribe returns.
	      /// </summary>
	      void onSubscribe(ExecutionResult result, string[] userIds, object context);

	      void onUnsubscribe(ExecutionResult result, object context);

	      void onAcceptSubscriber(ExecutionResult result, object context);

	      void onBlockSubscriber(ExecutionResult result, object context);

	      void onRejectSubscriber(ExecutionResult result, object context);

	      /// <summary>
	      /// The received and transmitted fetches share the Subscription type, and each entry
	      /// carries its own Direction.
	      /// </summary>
	      void onGetReceivedSubscriptions(ExecutionResult result, Subscription[] subscriptions, object context);

	      void onGetTransmittedSubscriptions(ExecutionResult result, Subscription[] subscriptions, object context);

	      void onSetUserPreferenceSubscription(ExecutionResult result, object context);

	      void onGetUserPreferenceSubscription(ExecutionResult result, SubscriptionPreference preference, object context);

	      void onSetUserPreferenceReciprocate(ExecutionResult result, object context);

	      void onGetUserPreferenceReciprocate(ExecutionResult result, bool reciprocate, object context);

	      void onSetUserPreferenceMaxCalls(ExecutionResult result, object context);

	      void onGetUserPreferenceMaxCalls(ExecutionResult result, int maxCalls, object context);

	      /// <summary>
	      /// The filter id given here is the one that deletePresenceForUserEventFilter needs later,
	      /// so the caller must keep it.
	      /// </summary>
	      void onSetPresenceForUserEventFilter(ExecutionResult result, String filterId, object context);

	      void onDeletePresenceForUserEventFilter(ExecutionResult result, object context);
    }

    /// <summary>
    /// Every method is virtual and empty, so a subclass overrides only the callbacks it needs and
    /// any other result is dropped without notice.
    /// </summary>
    public class PresenceCallbackAdapter : PresenceCallbackListener {
	      /**
	       * This callback is used in the PresenceAsyncAPICalls method showAccessControlListWindow, which will be used
	       * for performing the show access control list of users window operation.
	       */
	      public virtual void onShowAccessControlListWindow(ExecutionResult result, object context) {
	      }
	      
	      /**
	       * This callback is used in the showPresenceConfigurationWindow, which will be used
	       * for setting and saving the presence configurations.
	       */
	      public virtual void onShowPresenceConfigurationWindow(ExecutionResult result,
		  object context) {
	      }

	      /**
	       * This callback is used in the PresenceAsyncAPICalls  method showStatusTextWindow, which will be used
	       * to show the status text window in a pre-defined position.
	       */
	      public virtual void onShowStatusTextWindow(ExecutionResult result,
		  object context) {
	      }

	      /**
	       * This callback is used in the PresenceAsyncAPICalls  method showPresenceLocationWindow, which will be used
	       * to show the update presence location window in a pre-defined position.
	       */
	      public virtual void onShowPresenceLocationWindow(ExecutionResult result,
		  object context) {
	      }


	      /**
	       * This callback is used in the PresenceAsyncAPICalls method getDeploymentMode, which will
	       * be used for getting the DeploymentMode (e.g. DirX, OCS, Sametime) of the PST.
	       */
	      public virtual void onGetDeploymentMode(ExecutionResult result,
	          DeploymentMode mode,
	          object context) {
	      }

	      /**
	       * This callback is used in the PresenceAsyncAPICalls method getSupportedPresenceStates, which will
	       * be used for getting the possible states a user can enter.
	       * Depending on the DeploymentMode different UserPresenceState instances would be returned in
	       * the states instance.
	       */
	      public virtual void onGetSupportedPresenceStates(ExecutionResult result, SupportedUserPresenceStates states,
	          DeploymentMode mode, object context) {
	      }

	      /**
	       * This callback is used in the PresenceAsyncAPICalls method setLocation, which will
	       * be used for setting the user specific location description.
	       */
	      public virtual void onSetLocation(ExecutionResult result,
	          object context) {
	      }

	      /**
	       * This callback is used in the PresenceAsyncAPICalls method setPresenceState, which will
	       * be used for setting the user specific state.
	       */
	      public virtual void onSetPresenceState(ExecutionResult result,
	          object context) {
	      }

	      /**
	       * This callback is used in the PresenceAsyncAPICalls method setNote, which will
	       * be used for setting the note.
	       */
	      public virtual void onSetNote(ExecutionResult result,
	          object context) {
	      }

	      /**
	       * This callback is used in the PresenceAsyncAPICalls method setTimezone, which will
	       * be used for setting the users timezone.
	       */
	      public virtual void onSetTimezone(ExecutionResult result, object context) {
	      }

	      /**
	       * This callback is used in the PresenceAsyncAPICalls method getPresenceInfo, which will
	       * get the presence info for the current user.
	       */
	      public virtual void onGetPresenceInfo(ExecutionResult result,
	          UserPresenceInfo info,
	          object context) {
	      }

	      /**
	       * This callback is used in the PresenceAsyncAPICalls method getPresenceInfo2, which will
	       * get the presence info2 for the current user.
	       */
	      public virtual void onGetPresenceInfo2(ExecutionResult result,
	          UserPresenceInfo2 info,
	          object context) {
	      }

	      /**
	       * This callback is used in the PresenceAsyncAPICalls method getPresenceInfoForUser, which will
	       * get the presence info for the users.
	       */
	      public virtual void onGetPresenceInfoForUser(ExecutionResult result,
	          UserPresenceInfoForUser[] infos,
	          object context) {
	      }

	      /**
	       * This callback is used in the PresenceAsyncAPICalls method subscribe, which will be used
	       * for performing the subscription operation.
	       */
	      public virtual void onSubscribe(ExecutionResult result,
	          object context) {
	      }

	      /**
	       * This callback is used in the PresenceAsyncAPICalls method subscribe, which will be used
	       * for performing the subscription operation.
	       */
	      public virtual void onSubscribe(ExecutionResult result, string[] userIds,
	          object context) {
	      }

	      /**
	       * This callback is used in the PresenceAsyncAPICalls method unsubscribe, which will be used
	       * for performing the unsubscribe operation.
	       */
	      public virtual void onUnsubscribe(ExecutionResult result,
	          object context) {
	      }

	      /**
	       * This callback is used in the PresenceAsyncAPICalls method acceptSubscriber, which will be used
	       * for accepting a subscriber.
	       */
	      public virtual void onAcceptSubscriber(ExecutionResult result,
	          object context) {
	      }

	      /**
	       * This callback is used in the PresenceAsyncAPICalls method blockSubscriber, which will be used
	       * for blocking a subscriber.
	       */
	      public virtual void onBlockSubscriber(ExecutionResult result,
	          object context) {
	      }

	      /**
	       * This callback is used in the PresenceAsyncAPICalls method rejectSubscriber, which will be used
	       * for rejecting a subscribers request.
	       */
	      public virtual void onRejectSubscriber(ExecutionResult result,
	          object context) {
	      }

	      /**
	       * This callback is used in the PresenceAsyncAPICalls method getReceivedSubscriptions, which will be used
	       * for performing the received subscription fetch.
	       */

	      public virtual void onGetReceivedSubscriptions(ExecutionResult result,
	          Subscription[] subscriptions, object context) {
	      }

	      /**
	       * This callback is used in the PresenceAsyncAPICalls method getTransmittedSubscriptions, which will be used
	       * for performing the transmitted subscription fetch.
	       */
	      public virtual void onGetTransmittedSubscriptions(ExecutionResult result,
	          Subscription[] subscriptions, object context) {
	      }

	      /**
	       * This callback is used in the PresenceAsyncAPICalls  method setUserPreferenceSubscription, which will be used
	       * to set the user account preference for subscription operations.
	       */
	      public virtual void onSetUserPreferenceSubscription(ExecutionResult result,
	          object context) {
	      }

	      /**
	       * This callback is used in the PresenceAsyncAPICalls  method getUserPreferenceSubscription, which will be used
	       * to get the user account preference for subscription operation.
	       */
	      public virtual void onGetUserPreferenceSubscription(ExecutionResult result,
	          SubscriptionPreference preference, object context) {

	      }

	      /**
	       * This callback is used in the PresenceAsyncAPICalls  method setUserPreferenceReciprocate, which will be used
	       * to set the user preference for reciprocal subscription.
	       */
	      public virtual void onSetUserPreferenceReciprocate(ExecutionResult result,
	          object context) {

	      }

	      /**
	       * This callback is used in the PresenceAsyncAPICalls  method getUserPreferenceReciprocate, which will be used
	       * to get the user preference for reciprocal subscription.
	       */
	      public virtual void onGetUserPreferenceReciprocate(ExecutionResult result,
	          bool reciprocate, object context) {

	      }

	      /**
	       * This callback is used in the PresenceAsyncAPICalls  method getUserPreferenceMaxCalls, which will be used
	       * to get the user preference for MaxCalls.
	       */
	      public virtual void onGetUserPreferenceMaxCalls(ExecutionResult result,
	          int maxCalls, object context) {

	      }

	      /**
	       * This callback is used in the PresenceAsyncAPICalls  method setUserPreferenceMaxCalls, which will be used
	       * to set the user preference for MaxCalls.
	       */
	      public virtual void onSetUserPreferenceMaxCalls(ExecutionResult result,
	          object context) {

	      }


	      /**
	       * This callback is used in the PresenceAsyncAPICalls  method setPresenceForUserEventFilter, which will be used
	       * to set the filter for the user presence change events.
	       */
	      public virtual void onSetPresenceForUserEventFilter(ExecutionResult result,
	          String filterId, object context) {

	      }

	      /**
	       * This callback is used in the PresenceAsyncAPICalls  method deletePresenceForUserEventFilter, which will be used
	       * to delete the filter for the user presence change events.
	       */
	      public virtual void onDeletePresenceForUserEventFilter(ExecutionResult result,
	          object context) {

	      }

	      /**
	       * This callback is used in the PresenceAsyncAPICalls methods, which will be used
	       * for performing the presence operations and in case  there is a failure.
	       */
	      public virtual void onFault(Exception exception, object context) {}
    }
}
