/*
 * Bridges the web-service tell-me-when interface to the servlet connector. Each public method
 * converts between the web-service ObservationData and ObservationId wrappers and the proto
 * Observation, then calls the connector looked up through the ServletConnectorService given at
 * construction. Connector errors are logged through Trace and swallowed, so callers get an empty
 * string, an empty or partial array, or an ObservationId without a server id instead of an
 * exception. When the service or its connector is null, every method skips the call and returns
 * those same empty results.
 */
namespace Elmerio.OptiClient.ServletServices.TellMeWhenService
{
  using Siemens.Symphonia.Services.TellMeWhenService;
  using Siemens.Symphonia.Services.TellMeWhenWebService;
  using System;
  using System.Collections.Generic;
  using Elmerio.OptiClient.ServletServices.Provider;
  using Elmerio.OptiClient.ServletServices.ServletConnector;

  using global::ServletConnector.net.pridalor.clientapi.ServletConnector;
  using global::ServletConnector.Exceptions;
  using ProtoObservation = global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Observation;
  using ProtoTrigger = global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Trigger;
  using ProtoNotification = global::ServletConnector.net.pridalor.clientapi.ServletConnector.proto.Notification;

  internal class TellMeWhenManagement : ITellMeWhenManagement
  {
    #region NotificationTypes

    /// <summary>
    /// Integer codes carried in the web-service NotificationType; CreateObservation and
    /// CreateObservationData translate them to and from the proto Notification enum.
    /// </summary>
    private const int NotificationType_NOTIFICATION_SMS     = 0;
    private const int NotificationType_NOTIFICATION_EMAIL   = 1;
    private const int NotificationType_NOTIFICATION_IM      = 2;
    private const int NotificationType_NOTIFICATION_POPUP   = 3;
    private const int NotificationType_NOTIFICATION_CONNECT = 4;

    #endregion

    /// <summary>
    /// Every method checks Trace.Active before writing, so tracing costs nothing when it is off.
    /// </summary>
    private Elmerio.OptiClient.ServletServices.Provider.Trace Trace = new Elmerio.OptiClient.ServletServices.Provider.Trace("USTWN");
    private bool _connected = false;
    private ServletConnectorService _servletConnectorService = null;

    #region Constructors

    /// <summary>
    /// Only stores the service; no connector is resolved here, so a service whose connector is not
    /// yet available can still be passed in.
    /// </summary>
    internal TellMeWhenManagement(ServletConnectorService servletConnectorService)
    {
      if (Trace.Active)
        Trace.TWE("TellMeWhenManagement cctor");

      _servletConnectorService = servletConnectorService;

      if (Trace.Active)
        Trace.TWL("TellMeWhenManagement cctor");
    }

    #endregion

    #region Private properties

    /// <summary>
    /// Resolved from the service on every access, so methods read it once for the null check and
    /// again for the call; it is null whenever no service was given.
    /// </summary>
    internal global::ServletConnector.net.pridalor.clientapi.ServletConnector.ITellMeWhenConnector TellMeWhenConnector
    {
      get
      {
        if (_servletConnectorService != null)
          return _servletConnectorService.TellMeWhenConnector;

        return null;
      }
    }

    #endregion

    #region ITellMeWhenManagement Members

    public string DeleteObservation(ObservationId observationId)
    {
      if (Trace.Active)
        Trace.TWE("DeleteObservation");

      // The id is returned only if the connector call completed without throwing; an empty string
      // means no connector, a failure, or a null observationId whose dereference was caught below.
      string result = string.Empty;

      try
      {
        if (TellMeWhenConnector != null)
        {
          this.TellMeWhenConnector.DeleteObservation(observationId.observationId);
          result = observationId.observationId;
        }
      }
      catch (IxdefenServletConnectorException ixdefenCe)
      {
        if (Trace.Active)
          Trace.DoException(ixdefenCe);
      }
      catch (Exception ex)
      {
        if (Trace.Active)
          Trace.DoException(ex);
      }
      finally
      {
        if (Trace.Active)
          Trace.TWL("DeleteObservation");
      }

      return result;
    }

    public ObservationData[] GetObservations(ObservingUser observingUser)
    {
      if (Trace.Active)
        Trace.TWE("GetObservations");

      // Filled in order, and an exception midway leaves the entries added so far, which are still
      // returned as the array.
      List<ObservationData> result = new List<ObservationData>();

      try
      {
        if (TellMeWhenConnector != null)
        {
          // A null array here would throw in the foreach and be caught, giving an empty result.
          ProtoObservation[] observations = TellMeWhenConnector.GetAllObservations();
          foreach(ProtoObservation obs in observations)
          {
            result.Add(CreateObservationData(obs));
          }
        }
      }
      catch (IxdefenServletConnectorException ixdefenCe)
      {
        if (Trace.Active)
          Trace.DoException(ixdefenCe);
      }
      catch (Exception ex)
      {
        if (Trace.Active)
          Trace.DoException(ex);
      }
      finally
      {
        if (Trace.Active)
          Trace.TWL("GetObservations");
      }

      return result.ToArray();
    }

    public ObservationId SetObservation(ObservationData observationData)
    {
      if (Trace.Active)
        Trace.TWE("SetObservation");

      // Without a connector or on a failure other than the server error below, the fresh
      // ObservationId is returned without an id set.
      ObservationId result = new ObservationId();

      try
      {
        if (TellMeWhenConnector != null)
        {
          ProtoObservation observation = CreateObservation(observationData);
          // The server assigns the id; on success it is the only value copied into the result.
          result.observationId = TellMeWhenConnector.SetObservation(observation);
        }
      }
      catch (IxdefenServletConnectorException ixdefenCe)
      {
        // InternalServerErrorException is handled through the IxdefenServletConnectorException
        // clause, so it must be singled out with an is test here.
        if (ixdefenCe is InternalServerErrorException)
        {
          if (Trace.Active)
            Trace.TW("SetObservation for [{0}] failed in the server with InternalServerErrorException", observationData.observedUser);

          // Marker value that lets the caller tell a server-side failure apart from other
          // failures, which leave the id unset.
          result.observationId = "ServerError";
        }
        else
        {
          if (Trace.Active)
            Trace.DoException(ixdefenCe);
        }
      }
      catch (Exception ex)
      {
        if (Trace.Active)
          Trace.DoException(ex);
      }
      finally
      {
        if (Trace.Active)
          Trace.TWL("SetObservation");
      }
      
      return result;
    }
      
    public ObservationId ModifyObservation(ObservationData observationData)
    {
      if (Trace.Active)
        Trace.TWE("SetObservation");

      ObservationId result    = new ObservationId();

      try
      {
        if (TellMeWhenConnector != null)
        {
          ProtoObservation observation = CreateObservation(observationData);
          // The caller's id is copied before the update, so the returned result carries it even
          // when UpdateObservation throws; a null observationId throws here instead and is caught.
          result.observationId         = observationData.observationId.observationId;

          TellMeWhenConnector.UpdateObservation(observationData.observationId.observationId, observation);
        }
      }
      catch (IxdefenServletConnectorException ixdefenCe)
      {
        if (Trace.Active)
          Trace.DoException(ixdefenCe);
      }
      catch (Exception ex)
      {
        if (Trace.Active)
          Trace.DoException(ex);
      }
      finally
      {
        if (Trace.Active)
          Trace.TWL("SetObservation");
      }

      return result;
    }

    #endregion

    #region Private methods

    /// <summary>
    /// Builds a new proto observation without contacting the server; both SetObservation and
    /// ModifyObservation send its result.
    /// </summary>
    private ProtoObservation CreateObservation(ObservationData observationData)
    { 
      ProtoObservation observation = new ProtoObservation();
      // Every observation built here uses the Presence trigger, whatever the input data holds.
      observation.Trigger          = ProtoTrigger.Presence;

      // For example POPUP (3) becomes Message and CONNECT (4) becomes Call, while SMS, EMAIL and
      // IM all become Unknown; any other code leaves Notification unset.
      switch (observationData.notificationType.notificationType)
      {
        case TellMeWhenManagement.NotificationType_NOTIFICATION_POPUP:
          observation.Notification = ProtoNotification.Message;
        break;

        case TellMeWhenManagement.NotificationType_NOTIFICATION_CONNECT:
          observation.Notification = ProtoNotification.Call;
          break;

        case TellMeWhenManagement.NotificationType_NOTIFICATION_SMS:
        case TellMeWhenManagement.NotificationType_NOTIFICATION_EMAIL:
        case TellMeWhenManagement.NotificationType_NOTIFICATION_IM:
          observation.Notification = ProtoNotification.Unknown;
          break;
      }

      // A null expiryTime wrapper throws here, and the calling method's catch logs it.
      observation.ExpireMinutes       = (int)observationData.expiryTime.expiryTime;
      // A null wrapper maps to a null proto field rather than throwing, unlike expiryTime above.
      observation.ObservationId       = observationData.observationId == null ? null : observationData.observationId.observationId;
      observation.Observed            = observationData.observedUser == null  ? null : observationData.observedUser.observedUser;
      observation.Observer            = observationData.observingUser == null ? null  : observationData.observingUser.observingUser;
      return observation;
    }

    /// <summary>
    /// Turns one proto observation from the server into the web-service shape returned by
    /// GetObservations.
    /// </summary>
    private ObservationData CreateObservationData(ProtoObservation observation)
    {
      ObservationData observationData                       = new ObservationData();
      // Every nested wrapper is created up front, so callers can read the nested fields of the
      // result without null checks.
      observationData.observedMediaState                    = new Siemens.Symphonia.Services.TellMeWhenWebService.ObservedMediaState();
      observationData.observedUserState                     = new Siemens.Symphonia.Services.TellMeWhenWebService.ObservedUserState();
      observationData.observationId                         = new Siemens.Symphonia.Services.TellMeWhenWebService.ObservationId();
      observationData.observedUser                          = new Siemens.Symphonia.Services.TellMeWhenWebService.ObservedUser();
      observationData.observingUser                         = new Siemens.Symphonia.Services.TellMeWhenWebService.ObservingUser();
      observationData.notificationType                      = new Siemens.Symphonia.Services.TellMeWhenWebService.NotificationType();

      // The proto carries no media or user state, so these are always reported as 0.
      observationData.observedMediaState.observedMediaState = 0;
      observationData.observedMediaState.observedMediaType  = 0;

      observationData.observedUserState.observedUserState   = 0;

      // Not defined in proto
      observationData.mailSubject                           = string.Empty;
      observationData.mailBody                              = string.Empty;

      // These strings are copied as they are, null included.
      observationData.observationId.observationId           = observation.ObservationId;
      observationData.observedUser.observedUser             = observation.Observed;
      observationData.observingUser.observingUser           = observation.Observer;

      // For example Message maps to EMAIL (1), Call to CONNECT (4), and Unknown or any other value
      // to POPUP (3); with no Notification the code keeps whatever value a new NotificationType
      // starts with.
      if (observation.Notification.HasValue)
      {
        switch (observation.Notification.Value)
        {
          case ProtoNotification.Message:
            observationData.notificationType.notificationType = TellMeWhenManagement.NotificationType_NOTIFICATION_EMAIL;
            break;

          case ProtoNotification.Call:
            observationData.notificationType.notificationType = TellMeWhenManagement.NotificationType_NOTIFICATION_CONNECT;
            break;

          case ProtoNotification.Unknown:
          default:
            observationData.notificationType.notificationType = TellMeWhenManagement.NotificationType_NOTIFICATION_POPUP;
            break;
        }
      }

      // Without ExpireMinutes the expiryTime wrapper stays null and expiryDateTime is not set.
      if (observation.ExpireMinutes.HasValue)
      {
        observationData.expiryTime            = new Siemens.Symphonia.Services.TellMeWhenWebService.ExpiryTime();
        observationData.expiryTime.expiryTime = observation.ExpireTimeMillis.Value;
      }

      // The expiry is counted from the moment of reading, not from when the observation was
      // created: 30 minutes read at 12:00 UTC gives 12:30 UTC, converted to local time and
      // formatted with the current culture's default DateTime format.
      if (observation.ExpireMinutes.HasValue)
      {
        DateTime expiryDateTime         = DateTime.UtcNow;
        expiryDateTime                  = expiryDateTime.AddMinutes(observation.ExpireMinutes.Value);
        observationData.expiryDateTime  = expiryDateTime.ToLocalTime().ToString();
      }

      observation.ObservedContactId = null;
      observation.ObservedImAddress = null;

      return observationData;
    }

    #endregion
  }
}
