/*
 * Holds eight settings groups, each created once with the object and held in a readonly field that
 * a get-only property exposes. The Serialize attribute on each property tags its group with a
 * storage relevancy: Connectivity, Userrelated or KeepPrivate. CreateOptionControls builds the
 * options UI from this object and passes in the credentials and connection groups themselves, so
 * edits made there and reads through the properties use the same instances.
 */
using System.Collections.Generic;

namespace Siemens.OptiClient.SharedServices
{
  public class SharedServicesParameters
  : Serialization.Parameter
  {
    /// <summary>
    /// Readonly means a group instance is never replaced, so any reference handed out stays current
    /// and changes happen only inside the group objects.
    /// </summary>
    readonly Siemens.OptiClient.SharedServices.Params.Connection m_paramConnection = new Siemens.OptiClient.SharedServices.Params.Connection();
    readonly Siemens.OptiClient.SharedServices.Params.WebConferencing m_paramWebConferencing = new Siemens.OptiClient.SharedServices.Params.WebConferencing();
    readonly Siemens.OptiClient.SharedServices.Params.Presence m_paramPresence = new Siemens.OptiClient.SharedServices.Params.Presence();
    readonly Siemens.OptiClient.SharedServices.Params.Credentials m_paramCredentials = new Siemens.OptiClient.SharedServices.Params.Credentials();
    readonly Siemens.OptiClient.SharedServices.Params.Journal m_paramJournal = new Siemens.OptiClient.SharedServices.Params.Journal();
    readonly Siemens.OptiClient.SharedServices.Params.UserData m_paramUserData = new Siemens.OptiClient.SharedServices.Params.UserData();
    readonly Siemens.OptiClient.SharedServices.Params.Synchronization m_paramSynchronization = new Siemens.OptiClient.SharedServices.Params.Synchronization();
    readonly Siemens.OptiClient.SharedServices.Params.Conference m_paramConference = new Siemens.OptiClient.SharedServices.Params.Conference();


    /// <summary>
    /// Nothing to do here, because the field initializers already create every group.
    /// </summary>
    public SharedServicesParameters()
    {
    }



    /// <summary>
    /// Returns exactly one control per call, and it gets the same Credentials and Connection
    /// instances that the matching properties return.
    /// </summary>
    public override Serialization.OptionControl[] CreateOptionControls()
    {
      List <Serialization.OptionControl> optionCtrls = new List<Serialization.OptionControl>();

      // workaround:
      // We need a combined control for 2 dialog panels
      // => 1 derivation of OptionControl to keep separation of concerns
      optionCtrls.Add(new Siemens.OptiClient.SharedServices.SharedServicesOptions(this, m_paramCredentials, m_paramConnection));

      // A new array and a new control are built on every call, so callers don't share them.
      return optionCtrls.ToArray();
    }

    /// <summary>
    /// Connection and Credentials are the only groups tagged Connectivity.
    /// </summary>
    [Siemens.OptiClient.Serialization.Serialize(Siemens.OptiClient.Serialization.StorageRelevancy.Connectivity)]
    public Siemens.OptiClient.SharedServices.Params.Connection Connection
    {
      get { return m_paramConnection; }
    }

    [Siemens.OptiClient.Serialization.Serialize(Siemens.OptiClient.Serialization.StorageRelevancy.Userrelated)]
    public Siemens.OptiClient.SharedServices.Params.WebConferencing WebConferencing
    {
      get
      {
        return m_paramWebConferencing;
      }
    }

    [Siemens.OptiClient.Serialization.Serialize(Siemens.OptiClient.Serialization.StorageRelevancy.Userrelated)]
    public Siemens.OptiClient.SharedServices.Params.Presence Presence
    {
      get { return m_paramPresence; }
    }

    [Siemens.OptiClient.Serialization.Serialize(Siemens.OptiClient.Serialization.StorageRelevancy.Connectivity)]
    public Siemens.OptiClient.SharedServices.Params.Credentials Credentials
    {
      get { return m_paramCredentials; }
    }


    [Siemens.OptiClient.Serialization.Serialize(Siemens.OptiClient.Serialization.StorageRelevancy.Userrelated)]
    public Siemens.OptiClient.SharedServices.Params.UserData UserData
    {
      get { return m_paramUserData; }
    }

    [Siemens.OptiClient.Serialization.Serialize(Siemens.OptiClient.Serialization.StorageRelevancy.Userrelated)]
    public Siemens.OptiClient.SharedServices.Params.Journal Journal
    {
      get { return m_paramJournal; }
    }

    /// <summary>
    /// Synchronization is the only group tagged KeepPrivate.
    /// </summary>
    [Siemens.OptiClient.Serialization.Serialize(Siemens.OptiClient.Serialization.StorageRelevancy.KeepPrivate)]
    public Siemens.OptiClient.SharedServices.Params.Synchronization Synchronization
    {
      get { return m_paramSynchronization; }
    }

    /// <summary>
    /// Conference is tagged Userrelated, like WebConferencing, Presence, UserData and Journal.
    /// </summary>
    [Siemens.OptiClient.Serialization.Serialize(Siemens.OptiClient.Serialization.StorageRelevancy.Userrelated)]
    public Siemens.OptiClient.SharedServices.Params.Conference Conference
    {
      get { return m_paramConference; }
    }






  }

}
