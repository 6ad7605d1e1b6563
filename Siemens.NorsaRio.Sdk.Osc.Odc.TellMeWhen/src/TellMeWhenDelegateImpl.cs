using System;
using PridaLor.Logger;
using Siemens.OptiClient.RemoteControlObjects;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen;
using Siemens.NorsaRio.Sdk.Osc.Odc.Common;
using Subscription = Siemens.NorsaRio.Sdk.Osc.Common.Subscription;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.TellMeWhen
{
	/// <summary>
	/// This class implements the TellMeWhen functionality from
	/// the open services client API. It implements the open services client interfaces
	/// and wraps the PridaLor Desktop Client TellMeWhen functionality.
	/// </summary>
	public sealed class TellMeWhenDelegateImpl : AbstractDelegate, TellMeWhenDelegate, Siemens.NorsaRio.Sdk.Osc.Common.EventHandler
	{
		/// <summary>
		/// the log
		/// </summary>
		private static readonly LogDispatcher log = LogDispatcher.Instance;

		/// <summary>
		/// the used tell me when event listener to handle event notifications
		/// </summary>
		private TellMeWhenEventListener listener;

		/// <summary>
		/// the used tell me when event subscription
		/// </summary>
		private Subscription subscription;

		/// <summary>
		/// {@inheritDoc}.
		/// </summary>
		public string createObservation(string userId, Notification notification, MediaState mediaState, string expiryTime)
		{
			return createObservation(userId, notification, mediaState, expiryTime, null);
		}

		/// <summary>
		/// {@inheritDoc}.
		/// </summary>
		public string createObservation(string userId, Notification notification, MediaState mediaState, string expiryTime, RequestParams reqParams)
		{
			// Blocks until the reply arrives; passing a null listener makes the request go out
			// without a callback handler.
			CreateObservationReply reply = (CreateObservationReply)createObservationAsync(userId, notification, mediaState, expiryTime, null, reqParams).awaitReply();
			return reply.observationId;
		}

		/// <summary>
		/// {@inheritDoc}.
		/// </summary>
		public void createObservation(string userId, Notification notification, MediaState mediaState, string expiryTime, TellMeWhenCallbackListener listener, RequestParams reqParams)
		{
			// Fire-and-forget; the result reaches the listener through
			// TellMeWhenCallbackHandler.onResult, and the request handle is discarded.
			createObservationAsync(userId, notification, mediaState, expiryTime, listener, reqParams);
		}

		/// <summary>
		/// Creates an OSC <em>Message-based</em> observation.
		/// </summary>
		/// <param name="userId">
		///        the user to observe. can neither be {@code null} nor empty. </param>
		/// <param name="notification">
		///        the used notification settings. can neither be {@code null}
		///        nor empty. </param>
		/// <param name="mediaState">
		///        the media state to observe. can neither be {@code null}
		///        nor empty. </param>
		/// <param name="expiryTime">
		///        the expiry time of the observation. The value has to be in UTC
		///        date/time format yyyy-MM-ddTHH:mm:ssZ. Can
		///        neither be {@code null} nor empty. </param>
		/// <param name="listener">
		///        the callback listener which registered where the result should
		///        be dispatched. can be {@code null} if no result listener
		///        is needed. If so {@code reqParams} has to be {@code null} too. </param>
		/// <param name="reqParams">
		///        the request parameters. see {@link Params} for more information. If no
		///        parameter is passed it can be {@code null}. If so the {@code listener}
		///        has to be {@code null} too. </param>
		/// <returns> the request handle for that asynchronous request.
		///         </returns>
		/// <exception cref="ExecutionError">
		///         if the request failed. See exception message
		///         {@link ExecutionError#getMessage()} for more information. </exception>
		private RequestHandle createObservationAsync(string userId, Notification notification, MediaState mediaState, string expiryTime, TellMeWhenCallbackListener listener, RequestParams reqParams)
		{
			// Validation runs before any request is built, so invalid input throws synchronously
			// and nothing is sent.
			if(String.ReferenceEquals(userId, null) || userId.Length == 0)
			{
				// A null value raises ArgumentNullException and an empty one raises
				// ArgumentException, so callers can tell them apart.
				if (userId == null)
				{
					throw new ArgumentNullException("UserId must not be null.");
				}
				else
				{
					throw new ArgumentException("UsaerId must not be empty.");
				}
			}
			
			if (mediaState == null)
			{
				throw new ArgumentNullException("Media State must not be null.");
			}
			else if (!(mediaState is VoiceMediaState))
			{
				throw new NotImplementedException("TellMeWhen for other MeidaStates than Voice are not supported");
			}

			// Only null and empty are rejected here; the yyyy-MM-ddTHH:mm:ssZ format itself is not
			// checked on this side.
			if (String.ReferenceEquals(expiryTime, null) || expiryTime.Length == 0)
			{
				if (expiryTime == null)
				{
					throw new ArgumentNullException("Expiry Time must not be null.");
				}
				else
				{
					throw new ArgumentException("Expiry Time must not be empty.");
				}
			}

			if (notification == null)
			{
				throw new ArgumentNullException("Notification must not be null.");
			}
			else
			{
				// A subject and body are only required for MESSAGE_BASED; SYNCHRONOUS and HYBRID
				// accept them missing or empty.
				if (notification.getNotificationType() == Delegates.TellMeWhen.NotificationType.MESSAGE_BASED)
				{
					if (String.ReferenceEquals(notification.getNotificationSubject(), null) || notification.getNotificationSubject().Length == 0)
					{
						if (notification.getNotificationSubject() == null)
						{	
							throw new ArgumentNullException("Subject must not be null.");
						}
						else
						{
							throw new ArgumentException("Subject must not be empty.");
						}
					}

					if (String.ReferenceEquals(notification.getNotificationBody(), null) || notification.getNotificationBody().Length == 0)
					{
						if (notification.getNotificationBody() == null)
						{
							throw new ArgumentNullException("Body must not be null.");
						}
						else
						{
							throw new ArgumentException("Body must not be empty.");
						}
					}
				}
			}



			CreateMediaPresenceBasedObservationRequest req = new Siemens.OptiClient.RemoteControlObjects.CreateMediaPresenceBasedObservationRequest();

			req.expiryDate = expiryTime;
			req.address = new Address();
			req.address.addressType = AddressType.USER;
			req.address.name = userId;
			req.notificationType = NotificationTypeMapper.getInstance().mapToODCObject(notification.getNotificationType());
			// Body and subject are copied as given, so for non-message-based notifications they
			// may be null.
			req.mailBody = notification.getNotificationBody();
			req.mailSubject = notification.getNotificationSubject();
			// mediaState is known to be a VoiceMediaState at this point because of the check
			// above.
			req.mediaPresenceStateToEnter = MediaStateMapper.getInstance().mapToODCState(mediaState);
			
			return sendTellMeWhenRequest(req, listener, reqParams);
		}

		/// <summary>
		/// {@inheritDoc}.
		/// </summary>
		public string createObservation(string userId, Notification notification, UserPresenceState presenceState, string expiryTime)
		{
			return createObservation(userId, notification, presenceState, expiryTime, null);
		}

		/// <summary>
		/// {@inheritDoc}.
		/// </summary>
		public string createObservation(string userId, Notification notification, UserPresenceState presenceState, string expiryTime, RequestParams reqParams)
		{
			CreateObservationReply reply = (CreateObservationReply)createObservationAsync(userId, notification, presenceState, expiryTime, null, reqParams).awaitReply();
			return reply.observationId;
		}

		/// <summary>
		/// {@inheritDoc}.
		/// </summary>
		public void createObservation(string userId, Notification notification, UserPresenceState presenceState, string expiryTime, TellMeWhenCallbackListener listener, RequestParams reqParams)
		{
			createObservationAsync(userId, notification, presenceState, expiryTime, listener, reqParams);
		}

		/// <summary>
		/// Creates an OSC <em>Message-based</em> observation.
		/// </summary>
		/// <param name="userId">
		///        the user to observe. can neither be {@code null} nor empty. </param>
		/// <param name="notification">
		///        the used notification settings. can neither be {@code null}
		///        nor empty. </param>
		/// <param name="presenceState">
		///        the presence state to observe. can neither be {@code null}
		///        nor empty. </param>
		/// <param name="expiryTime">
		///        the expiry time of the observation. The format is specified
		///        by the underlying OSCAR implementation.
		///        The value has to be in UTC date/time format yyyy-MM-ddTHH:mm:ssZ. Can
		///        neither be {@code null} nor empty. </param>
		/// <param name="listener">
		///        the callback listener which registered where the result should
		///        be dispatched. can be {@code null} if no result listener
		///        is needed. If so {@code reqParams} has to be {@code null} too. </param>
		/// <param name="reqParams">
		///        the request parameters. see {@link Params} for more information. If no
		///        parameter is passed it can be {@code null}. If so the {@code listener}
		///        has to be {@code null} too. </param>
		/// <returns> the request handle for that asynchronous request.</returns>
		/// <exception cref="ExecutionError">
		///         if the request failed. See exception message
		///         {@link ExecutionError#getMessage()} for more information. </exception>
		private RequestHandle createObservationAsync(string userId, Notification notification, UserPresenceState presenceState, string expiryTime, TellMeWhenCallbackListener listener, RequestParams reqParams)
		{
			// Same validation order as the media overload, except that any UserPresenceState
			// subtype is accepted.
			if(String.ReferenceEquals(userId, null) || userId.Length == 0)
			{
				if (userId == null)
				{
					throw new ArgumentNullException("UserId must not be null.");
				}
				else
				{
					throw new ArgumentException("UserId must not be empty.");
				}
			}
			

			if(presenceState == null)
			{
				throw new ArgumentNullException("UserPresenceState must not be null.");
			}

			if (String.ReferenceEquals(expiryTime, null) || expiryTime.Length == 0)
			{
				if (expiryTime == null)
				{
					throw new ArgumentNullException("Expiry Time must not be null.");
				}
				else
				{
					throw new ArgumentException("Expiry Time must not be empty.");
				}
			}

			if (notification == null)
			{
				throw new ArgumentNullException("Notification must not be null.");
			}
			else
			{
				if (notification.getNotificationType() == Delegates.TellMeWhen.NotificationType.MESSAGE_BASED)
				{
					if (String.ReferenceEquals(notification.getNotificationSubject(), null) || notification.getNotificationSubject().Length == 0)
					{
						if (notification.getNotificationSubject() == null)
						{	
							throw new ArgumentNullException("Subject must not be null.");
						}
						else
						{
							throw new ArgumentException("Subject must not be empty.");
						}
					}

					if (String.ReferenceEquals(notification.getNotificationBody(), null) || notification.getNotificationBody().Length == 0)
					{
						if (notification.getNotificationBody() == null)
						{
							throw new ArgumentNullException("Body must not be null.");
						}
						else
						{
							throw new ArgumentException("Body must not be empty.");
						}
					}
				}
			}

			CreateUserPresenceBasedObservationRequest req = new CreateUserPresenceBasedObservationRequest();

			req.expiryDate = expiryTime;
			req.address = new Address();
			req.address.addressType = AddressType.USER;
			req.address.name = userId;
			req.notificationType = NotificationTypeMapper.getInstance().mapToODCObject(notification.getNotificationType());
			req.mailSubject = notification.getNotificationSubject();
			req.mailBody = notification.getNotificationBody();
			req.userPresenceStateToEnter = UserPresenceStateMapper.getInstance().mapToODCState(presenceState);
			
			return sendTellMeWhenRequest(req, listener, reqParams);
		}

		/// <seealso cref="TellMeWhenDelegate">
		/// </seealso>
		public void deleteObservation(string observationId)
		{
			deleteObservation(observationId, null);
		}

		/// <seealso cref="TellMeWhenDelegate">
		/// </seealso>
		public void deleteObservation(string observationId, RequestParams reqParams)
		{
			// Waits for the reply, which has no payload, so this overload returns nothing.
			deleteObservationAsync(observationId, null, reqParams).awaitReply();
		}

		/// <seealso cref="TellMeWhenDelegate">
		/// </seealso>
		public void deleteObservation(string observationId, TellMeWhenCallbackListener listener, RequestParams reqParams)
		{
			deleteObservationAsync(observationId, listener, reqParams);
		}

		/// <summary>
		/// Deletes an OSC <em>Message-based</em> observation.
		/// </summary>
		/// <param name="observationId">
		///        the observation to delete. can neither be {@code null} nor empty. </param>
		/// <param name="listener">
		///        the callback listener which registered where the result should
		///        be dispatched. can be {@code null} if no result listener
		///        is needed. If so {@code reqParams} has to be {@code null} too. </param>
		/// <param name="reqParams">
		///        the request parameters. see {@link Params} for more information. If no
		///        parameter is passed it can be {@code null}. If so the {@code listener}
		///        has to be {@code null} too.</param>
		/// <returns> the request handle for that asynchronous request. </returns>
		/// <exception cref="ParameterError">
		///         if the input parameter were wrong. See exception message
		///         {@link ParameterError#getMessage()} for more information.</exception>
		private RequestHandle deleteObservationAsync(string observationId, TellMeWhenCallbackListener listener, RequestParams reqParams)
		{
			// Only null and empty are rejected; an unknown id is still sent to the server.
			if(ReferenceEquals(observationId, null) || observationId.Length == 0)
			{
				if (observationId == null)
				{
					throw new ArgumentNullException("ObservationId must not be null.");
				}
				else
				{
					throw new ArgumentException("ObservationId must not be empty.");
				}
			}

			DeleteObservationRequest req = new DeleteObservationRequest();
			req.observationId = observationId;

			return sendTellMeWhenRequest(req, listener, reqParams);
		}

		/// <seealso cref="TellMeWhenDelegate">
		/// </seealso>
		public Delegates.TellMeWhen.Observation[] getObservations()
		{
			return getObservations(null);
		}

		/// <seealso cref="TellMeWhenDelegate">
		/// </seealso>
		public Delegates.TellMeWhen.Observation[] getObservations(RequestParams reqParams)
		{
			// A synchronous call with no listener; the reply's observation array is converted here
			// instead of in the callback handler.
			GetObservationsReply reply = (GetObservationsReply)getObservationsAsync(null, reqParams).awaitReply();

			return ObservationMapper.getInstance().mapToAPIObject(reply.observations);
		}

		/// <seealso cref="TellMeWhenDelegate">
		/// </seealso>
		public void getObservations(TellMeWhenCallbackListener listener, RequestParams reqParams)
		{
			getObservationsAsync(listener, reqParams);
		}

		/// <summary>
		/// Requests the current set of active observations of
		/// this client instance.
		/// </summary>
		/// <param name="listener">
		///        the callback listener which registered where the result should
		///        be dispatched. can be {@code null} if no result listener
		///        is needed. If so {@code reqParams} has to be {@code null} too. </param>
		/// <param name="reqParams">
		///        the request parameters. see {@link Params} for more information. If no
		///        parameter is passed it can be {@code null}. If so the {@code listener}
		///        has to be {@code null} too. </param>
		/// <returns> the request handle for that asynchronous request. </returns>
		/// <exception cref="ExecutionError">
		///         if the request failed. See exception message
		///         {@link ExecutionError#getMessage()} for more information.</exception>
		private RequestHandle getObservationsAsync(TellMeWhenCallbackListener listener, RequestParams reqParams)
		{
			// The request carries no parameters and depends only on the client instance.
			GetObservationsRequest req = new GetObservationsRequest();
			return sendTellMeWhenRequest(req, listener, reqParams);
		}

		/// <seealso cref="TellMeWhenDelegate">
		/// </seealso>
		public void addTellMeWhenEventListener(TellMeWhenEventListener listener)
		{
			if (listener == null)
			{
				throw new ArgumentNullException("TellMeWhen Event Listener must not be null.");
			}

			// Only one event listener is held; a second call replaces the first and subscribes
			// again.
			this.listener = listener;
			// The returned subscription is stored so removeTellMeWhenEventListener can unsubscribe
			// it.
			subscription = subscribe(typeof(TmwEvent), this);
		}

		/// <seealso cref="TellMeWhenDelegate">
		/// </seealso>
		public void removeTellMeWhenEventListener(TellMeWhenEventListener listener)
		{
			if (listener == null)
			{
				throw new ArgumentNullException("TellMeWhen Event Listener must not be null.");
			}
			// The stored listener is cleared regardless of which listener was passed, so the
			// argument only has to be non-null.
			this.listener = null;

			// Without this check, removing before any add would call unsubscribe with null.
			if (subscription != null)
			{
				unsubscribe(subscription);
			}
		}

		/// <summary>
		/// {@inheritDoc}.
		/// </summary>
		public void handleEvent(Event evt)
		{
			// ObservationChangedEvent and any event arriving while no listener is registered are
			// dropped silently, without logging.
			if ((listener != null) && !(evt is ObservationChangedEvent))
			{
				ObservationConditionMetEvent observationConditionMetEvent = evt as ObservationConditionMetEvent;
				if (observationConditionMetEvent != null)
				{
					listener.onObservationConditionMet(observationConditionMetEvent.observationId, observationConditionMetEvent.observedUser.userID);
					return;
				}
				ObservationCreatedEvent observationCreatedEvent = evt as ObservationCreatedEvent;
				if (observationCreatedEvent != null)
				{
					listener.onObservationCreated(observationCreatedEvent.observationId, observationCreatedEvent.observedUser.userID);
					return;
				}
				// Deletion events are handled on purpose but do not reach the listener, so they
				// are not logged as unknown.
				if (evt is ObservationDeletedEvent)
				{
					return;
				}
				ObservationExpiredEvent observationExpiredEvent = evt as ObservationExpiredEvent;
				if (observationExpiredEvent != null)
				{
					listener.onObservationExpired(observationExpiredEvent.observationId, observationExpiredEvent.observedUser.userID);
					return;
				}
				// Reached only for TmwEvent subtypes that none of the branches above recognise.
				log.warning("Received unknown Event: " + evt.ToString());
			}
		}

		/// <summary>
		/// Must match the type passed to subscribe in addTellMeWhenEventListener.
		/// </summary>
		protected override Type getEventGroupType()
		{
			return typeof(TmwEvent);
		}

		/// <summary>
		/// A callback handler is created only when a listener exists; otherwise the request is sent
		/// without one.
		/// </summary>
		private RequestHandle sendTellMeWhenRequest(Request req, TellMeWhenCallbackListener listener, RequestParams reqParams)
		{
			RequestHandle requestHandle;
			if(listener != null)
			{
				requestHandle = sendRequest(req, new TellMeWhenCallbackHandler(listener), reqParams);
			}
			else
			{
				requestHandle = sendRequest(req, reqParams);
			}
			return requestHandle;
		}
	}
}
