using System;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Presence;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Presence
{
    
    /// <summary>
    /// Most operations come in three overloads. The first two return the result directly, and the
    /// listener form returns void and reports through the matching PresenceCallbackListener method.
    /// </summary>
    public interface PresenceDelegate {
	      /**
	       * This API can be used to show the Access control list window.
	       */
	      void showAccessControlListWindow();

	      void showAccessControlListWindow(RequestParams reqParams);

	      /// <summary>
	      /// Here the outcome arrives through onShowAccessControlListWindow, with the context taken
	      /// from the request.
	      /// </summary>
	      void showAccessControlListWindow(PresenceCallbackListener listener,
		  RequestParams reqParams);
	      
	      void showPresenceConfigurationWindow();

	      void showPresenceConfigurationWindow(RequestParams reqParams);

	      void showPresenceConfigurationWindow(PresenceCallbackListener listener,
		  RequestParams reqParams);

	      /**
	       * This API can be used to show a window for setting the status text.
	       */
	      void showStatusTextWindow();

	      void showStatusTextWindow(RequestParams reqParams);

	      void showStatusTextWindow(PresenceCallbackListener listener,
		  RequestParams reqParams);

	      /**
	       * This API can be used to show an update location window.
	       */
	      void showPresenceLocationWindow();

	      void showPresenceLocationWindow(RequestParams reqParams);

	      void showPresenceLocationWindow(PresenceCallbackListener listener,
		      RequestParams reqParams);

	      /**
	       * This API can be used for getting the current DeploymentMode.
	       */
	      DeploymentMode getDeploymentMode();

	      /// <summary>
	      /// The mode decides which of the setters below are supported.
	      /// </summary>
	      DeploymentMode getDeploymentMode(RequestParams reqParams);

	      /// <summary>
	      /// The mode is delivered through onGetDeploymentMode.
	      /// </summary>
	      void getDeploymentMode(PresenceCallbackListener listener,
		  RequestParams reqParams);
	      
	      /**
	       * This API can be used to get the supported presence states based
	       * on the current DeploymentMode.
	       */
	      SupportedUserPresenceStates getSupportedPresenceStates();

	      /// <summary>
	      /// The result depends on the current DeploymentMode, so it can differ between
	      /// deployments.
	      /// </summary>
	      SupportedUserPresenceStates getSupportedPresenceStates(RequestParams reqParams);

	      void getSupportedPresenceStates(PresenceCallbackListener listener,
		  RequestParams reqParams);

	      /**
	       * This API can be used to store the current street, city where the local user is located.
	       * <p>
	       * <b>Note:</b>This method should be used only when NOKLOK PST is used.
	       * </p>
	       * @param location The location
	       */
	      void setLocation(String location);

	      /// <summary>
	      /// Per the contract above, this is meant only for the NOKLOK deployment.
	      /// </summary>
	      void setLocation(String location, RequestParams reqParams);

	      void setLocation(String location, PresenceCallbackListener listener,
		  RequestParams reqParams);

	      /**
	       * This API can be used for setting the current UserPresenceState for the local
	       * user.
	       * The available states can be obtained by getSupportedPresenceStates.
	       * <p>
	       * <b>Note:</b>This method should be used only when Sametime or NOKLOK PST deployment is used.
	       * </p>
	       * @param state The UserPresenceState
	       */
	      void setPresenceState(UserPresenceState state);

	      /// <summary>
	      /// The state should be one of those returned by getSupportedPresenceStates.
	      /// </summary>
	      void setPresenceState(UserPresenceState state,
		  RequestParams reqParams);

	      void setPresenceState(UserPresenceState state,
		  PresenceCallbackListener listener, RequestParams reqParams);

	      /**
	       * This API can be used for setting a note.
	       * <p>
	       * <b>Note:</b>This method should be used only when Sametime PST deployment is used.
	       * </p>
	       * @param note The note
	       */
	      void setNote(String note);

	      void setNote(String note, RequestParams reqParams);

	      void setNote(String note, PresenceCallbackListener listener,
		  RequestParams reqParams);

	      /**
	       * This API can be used for setting a time-zone.
	       * <p>
	       * <b>Note:</b>This method should be used only when Sametime PST deployment is used.
	       * </p>
	       * @param timezone The timezone
	       */
	      void setTimezone( String timezone);

	      void setTimezone(String timezone, RequestParams reqParams);

	      void setTimezone(String timezone, PresenceCallbackListener listener,
		      RequestParams reqParams);

	      /**
	       * This API can be used for getting the current presence info for the local
	       * user.
	       */
	      UserPresenceInfo getPresenceInfo();

	      UserPresenceInfo getPresenceInfo(RequestParams reqParams);

	      void getPresenceInfo(PresenceCallbackListener listener,
		  RequestParams reqParams);

	      /**
	       * This API can be used for getting the current presence info including a list of media
	       * states for the local user.
	       */
	      UserPresenceInfo2 getPresenceInfo2();

	      /// <summary>
	      /// Answered through onGetPresenceInfo2 on the listener overload.
	      /// </summary>
	      UserPresenceInfo2 getPresenceInfo2(RequestParams reqParams);

	      void getPresenceInfo2(PresenceCallbackListener listener,
		      RequestParams reqParams);

	      /**
	       * This API can be used for getting the presence info for the specified users (or for all)
	       * latest known state
	       */
	      UserPresenceInfoForUser[] getPresenceInfoForUser(String[] userIds);

	      /// <summary>
	      /// The result has UserPresenceInfoForUser entries, each with its own user id and media
	      /// states.
	      /// </summary>
	      UserPresenceInfoForUser[] getPresenceInfoForUser(String[] userIds,
	          RequestParams reqParams);

	      /// <summary>
	      /// The results arrive as an array through onGetPresenceInfoForUser.
	      /// </summary>
	      void getPresenceInfoForUser(String[] userIds,
	          PresenceCallbackListener listener, RequestParams reqParams);

	      /**
	       * This API can be used for starting presence subscriptions.
	       * The API is not blocking and returns after the request has been
	       * sent to the server.
	       * @param userId the user to subscribe
	       */
	      void subscribe(String userId);

	      void subscribe(String userId, RequestParams reqParams);

	      void subscribe(String userId, PresenceCallbackListener listener,
		  RequestParams reqParams);

	      /**
	       * This API can be used for starting presence subscriptions.
	       * The API is not blocking and returns after the request has been
	       * sent to the server.
	       * @param userIds the list of users to subscribe
	       */
	      String[] subscribe(String[] userIds);

	      /// <summary>
	      /// Returns an array of user ids, and the listener overload hands the same array to
	      /// onSubscribe.
	      /// </summary>
	      String[] subscribe(String[] userIds, RequestParams reqParams);

	      /// <summary>
	      /// Reported through the onSubscribe overload that takes userIds, not the single-user
	      /// overload.
	      /// </summary>
	      void subscribe(String[] userIds,
	          PresenceCallbackListener listener, RequestParams reqParams);

	      /**
	       * This API can be used for stopping presence subscriptions.
	       * The API is not blocking and returns after the request has been
	       * sent to the server.
	       * @param userId the user to unsubscribe
	       */
	      void unsubscribe(String userId);

	      void unsubscribe(String userId, RequestParams reqParams);

	      void unsubscribe(String userId,
	          PresenceCallbackListener listener, RequestParams reqParams);

	      /**
	       * This API can be used to accept a presence subscription. The subscriber will be
	       * notified accordingly.
	       * <b>Note:</b> this API is only applicable for NOKLOK and Sametime PST deployments. For
	       * DirX this operation will return with a NOT_SUPPORTED exception.
	       *
	       * @param subscriber the Subscriber id to accept
	       */
	      void acceptSubscriber(String subscriber);

	      /// <summary>
	      /// For DirX this is documented to fail as NOT_SUPPORTED.
	      /// </summary>
	      void acceptSubscriber(String subscriber, RequestParams reqParams);

	      void acceptSubscriber(String subscriber,
		  PresenceCallbackListener listener, RequestParams reqParams);

	      /**
	       * This API can be used to block a presence subscription. The subscriber will be
	       * notified accordingly.
	       * <b>Note:</b> this API is only applicable for NOKLOK and Sametime PST deployments. For
	       * DirX this operation will return with a NOT_SUPPORTED exception.
	       *
	       * @param subscriber the Subscriber id to block
	       */
	      void blockSubscriber(String subscriber);

	      void blockSubscriber(String subscriber, RequestParams reqParams);

	      void blockSubscriber(String subscriber,
		  PresenceCallbackListener listener, RequestParams reqParams);

	      /**
	       * This API can be used to reject a presence subscription. The subscriber will be
	       * notified accordingly.
	       * <b>Note:</b> this API is only applicable for NOKLOK and Sametime PST deployments. For
	       * DirX this operation will return with a NOT_SUPPORTED exception.
	       *
	       * @param subscriber the Subscriber id to reject
	       */
	      void rejectSubscriber(String subscriber);

	      void rejectSubscriber(String subscriber, RequestParams reqParams);

	      void rejectSubscriber(String subscriber,
		  PresenceCallbackListener listener, RequestParams reqParams);
	      /**
	       * This API can be used for fetching the received presence subscriptions.
	       * @param status the status to fetch the subscriptions
	       */
	      Subscription[] getReceivedSubscriptions(SubscriptionStatus status);

	      /// <summary>
	      /// SUBSCRIPTION_STATUS_ALL is a status value that can be passed here.
	      /// </summary>
	      Subscription[] getReceivedSubscriptions(SubscriptionStatus status, RequestParams reqParams);

	      void getReceivedSubscriptions(SubscriptionStatus status,
		  PresenceCallbackListener listener, RequestParams reqParams);

	      /**
	       * This API can be used for fetching the transmitted presence subscriptions.
	       * @param status the status to fetch the subscriptions
	       */
	      Subscription[] getTransmittedSubscriptions(SubscriptionStatus status);

	      Subscription[] getTransmittedSubscriptions(SubscriptionStatus status, RequestParams reqParams);

	      void getTransmittedSubscriptions(SubscriptionStatus status,
		  PresenceCallbackListener listener, RequestParams reqParams);

	      /**
	       * This API can be used for returning the ACL information for the given subscriber
	       * @param subscriber
	       */
	      ACLInfo getACL(String subscriber);

	      /// <summary>
	      /// The result names the subscriber together with one Permission value.
	      /// </summary>
	      ACLInfo getACL(String subscriber, RequestParams reqParams);

	      /// <summary>
	      /// PresenceCallbackListener has no ACL callback, so this overload has no matching result
	      /// method.
	      /// </summary>
	      void getACL(String subscriber,
		  PresenceCallbackListener listener, RequestParams reqParams);

	      /**
	       * This API can be used for setting the user preference for subscription operation .
	       * <b>Note:</b> this API is only applicable for NOKLOK and Sametime PST deployments. For
	       * DirX this operation will return with a NOT_SUPPORTED exception.
	       *
	       * @param preference The user account subscription preference.
	       */
	      void setUserPreferenceSubscription(SubscriptionPreference preference);

	      /// <summary>
	      /// The choices are block, allow or prompt, the last tied to the onPresencePrompt event.
	      /// </summary>
	      void setUserPreferenceSubscription(
		  SubscriptionPreference preference, RequestParams reqParams);

	      void setUserPreferenceSubscription(
		  SubscriptionPreference preference,
		  PresenceCallbackListener listener, RequestParams reqParams);

	      /**
	       * This API can be used for getting the user preference for subscription operation .
	       * <b>Note:</b> this API is only applicable for NOKLOK and Sametime PST deployments. For
	       * DirX this operation will return with a NOT_SUPPORTED exception.
	       *
	       * @return SubscriptionPreference user preference for account subscription
	       */
	      SubscriptionPreference getUserPreferenceSubscription();

	      SubscriptionPreference getUserPreferenceSubscription(RequestParams reqParams);

	      void getUserPreferenceSubscription(
	          PresenceCallbackListener listener, RequestParams reqParams);

	      /**
	       * This API can be used for setting the user preference for reciprocal account subscription .
	       * <b>Note:</b> this API is only applicable for NOKLOK and Sametime PST deployments. For
	       * DirX this operation will return with a NOT_SUPPORTED exception.
	       *
	       * @param reciprocate the true for reciprocal subscription.
	       */

	      void setUserPreferenceReciprocate( bool reciprocate);

	      void setUserPreferenceReciprocate(bool reciprocate,
	          RequestParams reqParams);

	      void setUserPreferenceReciprocate(bool reciprocate,
	          PresenceCallbackListener listener, RequestParams reqParams);

	      /**
	       * This API can be used for getting the user preference for reciprocal subscription .
	       * <b>Note:</b> this API is only applicable for NOKLOK and Sametime PST deployments. For
	       * DirX this operation will return with a NOT_SUPPORTED exception.
	       *
	       * @return the boolean value.
	       *
	       */
	      bool getUserPreferenceReciprocate();

	      bool getUserPreferenceReciprocate(RequestParams reqParams);

	      void getUserPreferenceReciprocate(
	          PresenceCallbackListener listener, RequestParams reqParams);

	      /**
	       * This API can be used for setting the user preference for maximum number of calls .
	       *
	       * @param maxCalls the maximum number of users to monitor.
	       */
	      void setUserPreferenceMaxCalls(int maxCalls);

	      /// <summary>
	      /// Per the contract above, maxCalls means the maximum number of users to monitor.
	      /// </summary>
	      void setUserPreferenceMaxCalls(int maxCalls,
	          RequestParams reqParams);

	      void setUserPreferenceMaxCalls(int maxCalls,
	          PresenceCallbackListener listener, RequestParams reqParams);

	      /**
	       * This API can be used for getting the user preference for maximum number of calls .
	       *
	       * @return the maximum number of calls.
	       */
	      int getUserPreferenceMaxCalls();

	      int getUserPreferenceMaxCalls(RequestParams reqParams);

	      void getUserPreferenceMaxCalls(
	          PresenceCallbackListener listener, RequestParams reqParams);

	      /**
	       * This API is used for setting the filter for the user presence change events.
	       */
	      String setPresenceForUserEventFilter(String[] userIds);

	      /// <summary>
	      /// Returns the filter id that deletePresenceForUserEventFilter needs later.
	      /// </summary>
	      String setPresenceForUserEventFilter(String[] userIds,
	          RequestParams reqParams);

	      void setPresenceForUserEventFilter(String[] userIds,
	          PresenceCallbackListener listener, RequestParams reqParams);

	      /**
	       * This API is used to delete the filter with the given id.
	       */
	      void deletePresenceForUserEventFilter(String filterId);

	      /// <summary>
	      /// filterId must be an id returned by setPresenceForUserEventFilter.
	      /// </summary>
	      void deletePresenceForUserEventFilter(String filterId,
	          RequestParams reqParams);

	      void deletePresenceForUserEventFilter(String filterId,
	          PresenceCallbackListener listener, RequestParams reqParams);

	      /**
	       * This API can be used to register a listener for Presence events.
	       *
	       * @param listener lister to add instance of PresenceEventListener.
	       */
	      void addPresenceEventListener(PresenceEventListener listener);

	      /**
	       * This API can be used to remove a listener for Presence events.
	       *
	       * @param listener lister to remove instance of PresenceEventListener.
	       */
	      void removePresenceEventListener(PresenceEventListener listener);
    }
}
