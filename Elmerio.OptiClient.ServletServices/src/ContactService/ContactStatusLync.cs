/*
 * Connects to the locally running Lync client, tracks Lync contacts by lower-cased email, and
 * turns their availability into UserStatus values raised through LyncContact_PresenceStateChanged.
 * GetLyncClient moves itself onto the stored synchronization context, attaches client state
 * handlers, then re-resolves and re-subscribes every stored contact, while FindLyncContactByEmail
 * adds new contacts one at a time. When the client signs out, Client_StateChanged starts the
 * reconnection timer and unsubscribes contacts, keeping their keys with null values so they can be
 * resolved again after the next sign-in. The timer handler retries GetLyncClient until the client
 * is signed in, and every read or write of the contact table happens under a lock on
 * m_dictContacts.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;
using System.Timers;
using Microsoft.Lync.Model;
using Siemens.Symphonia.Services.ContactService;
using static Siemens.Symphonia.Services.PresenceService.PresenceManagement31;
using Elmerio.OptiClient.ServletServices.PresenceService;

namespace Elmerio.OptiClient.ServletServices.ContactService
{
	internal class ContactStatusLync : IDisposable
	{
		#region Events
		/// <summary>
		/// Raised with a freshly built OccaContact when a tracked contact's availability changes,
		/// for each contact re-resolved after sign-in, and for each contact dropped on sign-out,
		/// which carries only its key and UserStatus.Undefined.
		/// </summary>
		public event EventHandler<OccaContactEventArgs> LyncContact_PresenceStateChanged;
		/// <summary>
		/// Raised with null event args once GetLyncClient has a signed-in client and has
		/// re-subscribed the stored contacts.
		/// </summary>
		public event EventHandler LyncClient_Connected;
		#endregion
		
		#region Static fields
		// the time interval between reconnection attempts of the LsClient
		private static readonly int RECONNECTION_INTERVAL = 3000;
		#endregion

		#region Member variables
		private LyncClient m_LyncClient;
		/// <summary>
		/// A single subscription per client; each contact that is found or re-resolved is added to
		/// it and Subscribe is issued again.
		/// </summary>
		private ContactSubscription contactSubscription;
		/// <summary>
		/// The contact information types passed to every Subscribe call.
		/// </summary>
		private ContactInformationType[] subscriptionScope;
		/// <summary>
		/// Keys are lower-cased work emails. After sign-out the values are null, which marks the
		/// contacts to resolve again on the next sign-in. The dictionary also serves as the lock
		/// object.
		/// </summary>
		private readonly Dictionary<string, Contact> m_dictContacts;
		/// <summary>
		/// GetLyncClient must run on this context's thread; calls from any other thread are sent
		/// there and wait for completion.
		/// </summary>
		private SynchronizationContext m_SyncContext;
		/// <summary>
		/// Runs while the client is missing or signed out; its Elapsed handler retries the
		/// connection and stops it once the client is signed in.
		/// </summary>
		private System.Timers.Timer m_TimerLyncReconnection;

		/// <summary>
		/// Makes Dispose(bool) release resources only the first time it is called.
		/// </summary>
		private bool m_disposed;
		#endregion

		// Private methods and functions
		
		#region Destructor
		/// <summary>
		/// Destructor
		/// </summary>
		~ContactStatusLync()
		{
			// Any exception is swallowed here, because an exception that escapes a finalizer ends
			// the process.
			try
			{
				contactSubscription.Unsubscribe();
			}
			catch { }
		}
		#endregion

		#region GetLyncClient
		/// <summary>
		/// Returns at once if a client is already held. Otherwise it tries to obtain a signed-in
		/// client, and on success it wires up the handlers and re-subscribes the stored contacts
		/// before raising LyncClient_Connected.
		/// </summary>
		private void GetLyncClient(object state)
		{
			// Already have one
			if (m_LyncClient != null) 
			{
				return;
			}
			// Check that we're on the right thread
			if (!m_SyncContext.Equals(SynchronizationContext.Current)) 
			{
				// Waits for the delegate to complete
				m_SyncContext.Send(GetLyncClient, state);
				// Send blocks until the recursive call has finished on the context thread, so
				// returning here means the attempt is complete.
				return;
			}
			// Now have the right thread so can proceed with the start up
			try 
			{
				// GetClient throws when no client is running or when it was not started by the
				// user; these exceptions are caught below, so the timer can simply try again.
				m_LyncClient = LyncClient.GetClient();
				if (m_LyncClient != null && m_LyncClient.State == ClientState.SignedIn)
				{
					if(m_LyncClient.ContactManager != null)
						contactSubscription = m_LyncClient.ContactManager.CreateSubscription();

					//Get Event when State of LyncClient is changed
					m_LyncClient.StateChanged += new EventHandler<ClientStateChangedEventArgs>(Client_StateChanged);
					// The state handlers are attached before re-subscribing, so a sign-out during
					// the pause below is still noticed.
					m_LyncClient.ClientDisconnected += new EventHandler(Client_ClientDisconnected);
					if (TraceActive) TW("GetLyncClient, ClientState is SignedIn, listen to Lync contact events");
					/* SI-576443   pause before adding Contact_ContactInformationChanged event */
					Thread.Sleep(500);
					//Get Event if specified ContactInformationType is changed.
					Subscribe_ContactInformationChanged();

					// Raised after Subscribe_ContactInformationChanged, so listeners receive the
					// per-contact presence events first.
					if (LyncClient_Connected != null)
					{
						LyncClient_Connected(this, null);
					}
				}
				else 
				{
					// A client that exists but is not signed in is dropped, keeping m_LyncClient
					// null so the next timer tick calls GetClient again.
					m_LyncClient = null;
				}
			}
			catch (ClientNotFoundException e1)
			{
				if (TraceActive) TW(e1.ToString());
			}
			catch (NotStartedByUserException e2)
			{
				if (TraceActive) TW(e2.ToString());
			}
			catch (LyncClientException e3)
			{
				if (TraceActive) TW(e3.ToString());
			}
			catch (SystemException ex)
			{
				// Only the system exception types listed in IsLyncException are traced as Lync
				// failures; any other type is rethrown to the caller.
				if (this.IsLyncException(ex))
				{
					if (TraceActive) TW("Error: " + ex.ToString());
				}
				else
				{
					throw;
				}
			}
		}
		#endregion

		#region IsLyncException
		/// <summary>
		/// Matches by `is`, so derived types also count; ArgumentOutOfRangeException, for instance,
		/// would already match through ArgumentException.
		/// </summary>
		private bool IsLyncException(SystemException ex)
		{
			return
				((ex is System.NotImplementedException)) ||
				((ex is System.ArgumentException)) ||
				((ex is System.NullReferenceException)) ||
				((ex is System.NotSupportedException)) ||
				((ex is System.ArgumentOutOfRangeException)) ||
				((ex is System.IndexOutOfRangeException)) ||
				((ex is System.InvalidOperationException)) ||
				((ex is System.TypeLoadException)) ||
				((ex is System.TypeInitializationException)) ||
				((ex is System.InvalidCastException)) ||
				((ex is System.Runtime.InteropServices.InvalidComObjectException));
		}
		#endregion

		#region Update
		private void Update()
		{
		}
		#endregion

		#region IsLyncClientConnected
		/// <summary>
		/// Only reports the current state and makes no attempt to connect.
		/// </summary>
		public bool IsLyncClientConnected
		{
			get
			{
				return (m_LyncClient != null && m_LyncClient.State == ClientState.SignedIn);
			}
		}
		#endregion
		
		#region FindLyncContactByEmail
		public OccaContact FindLyncContactByEmail(string email)
		{
			if (TraceActive) TW("FindLyncContactByEmail");

			OccaContact occaContact = null;

			try
			{
				Contact c = null;
				if (m_LyncClient != null && m_LyncClient.State == ClientState.SignedIn)
				{
					c = m_LyncClient.ContactManager.GetContactByUri("sip:" + email);
					if (c != null)
					{
						//Add contact to ContactSubscription
						contactSubscription.AddContact(c);
						//Execute Subscription to receive the contact infos
						contactSubscription.Subscribe(ContactSubscriptionRefreshRate.Medium, this.subscriptionScope);

						occaContact = this.GetOccaContact(c);
						if (occaContact != null)
						{
							lock (m_dictContacts)
							{
								// An address already in the table, including one whose value was
								// set to null at sign-out, is left untouched, so only the first
								// lookup attaches the change handler.
								if (!m_dictContacts.ContainsKey(occaContact.WorkEmail.ToLower()))
								{
									c.ContactInformationChanged += new EventHandler<ContactInformationChangedEventArgs>(Contact_ContactInformationChanged);
									m_dictContacts.Add(occaContact.WorkEmail.ToLower(), c);
									if (TraceActive) TW("FindLyncContactByEmail, added the Lync contact with email <" + occaContact.WorkEmail + "> to the Lync contact list");
								}
							}
						}
						return occaContact;
					}
				}
			}
			catch (LyncClientException ex)
			{
				if (TraceActive) TW("FindLyncContactByEmail - " + ex.Message);
			}
			catch (Exception ex)
			{
				// Any other exception goes to the diagnostic failure reporter, and the method then
				// falls through to return whatever occaContact holds at that point.
				Siemens.Diagnostics.Failure.DoDevelopmentRequest(ex);
			}
			return occaContact;
		}
		#endregion

		#region GetOccaContact
		/// <summary>
		/// Returns null when the client is not signed in or lyncContact is null. Otherwise it
		/// returns a non-null OccaContact whose fields are filled only if an email address arrives
		/// within the retry window, so callers may receive an empty contact.
		/// </summary>
		internal OccaContact GetOccaContact(Contact lyncContact)
		{
			if (TraceActive) TW("GetOccaContact");

			OccaContact occaContact = null;

			if (m_LyncClient != null && m_LyncClient.State == ClientState.SignedIn && lyncContact != null)
			{
				try
				{
					occaContact = new OccaContact();

					/* SI-567327 and also SI-576443 retry to get the email in case an empty string is supplied */
					int n = 0;
					// Polls for the email with a 200 ms sleep after each read, for up to 10 s. The
					// body always runs at least once, so even an immediate answer costs 200 ms. If
					// the address first appears at the read near 1.2 s, n ends at 7.
					Stopwatch sw = new Stopwatch();
					sw.Start();
					string emailaddress = null;
					do
					{
						emailaddress = lyncContact.GetContactInformation(ContactInformationType.EmailAddress) as string;
						Thread.Sleep(200);
						n++;
					} while (sw.ElapsedMilliseconds < 10000 && string.IsNullOrEmpty(emailaddress));
					sw.Stop();

					if (!string.IsNullOrEmpty(emailaddress))
					{
						if (TraceActive) TW("GetOccaContact, number of tries to get a valid email address: " + n.ToString());

						occaContact.DisplayName = lyncContact.GetContactInformation(ContactInformationType.DisplayName) as string;
						occaContact.FirstName = lyncContact.GetContactInformation(ContactInformationType.FirstName) as string;
						occaContact.LastName = lyncContact.GetContactInformation(ContactInformationType.LastName) as string;
						// UserId and WorkEmail both take the email address, which
						// FindLyncContactByEmail and Subscribe_ContactInformationChanged then
						// lower-case as the table key.
						occaContact.UserId = lyncContact.GetContactInformation(ContactInformationType.EmailAddress) as string;
						occaContact.WorkEmail = lyncContact.GetContactInformation(ContactInformationType.EmailAddress) as string;
						// The value is unboxed. A null value throws NullReferenceException and a
						// value of another type throws InvalidCastException; both are in
						// IsLyncException's list and are only traced.
						ContactAvailability lyncAvailability = (ContactAvailability)lyncContact.GetContactInformation(ContactInformationType.Availability);
						string lyncActivity = lyncContact.GetContactInformation(ContactInformationType.Activity) as string;
						occaContact.PresenceState = GetStatusByLyncStatus(lyncAvailability, lyncActivity);
					}
					else
					{
						if (TraceActive) TW("GetOccaContact, number of successive failures to get an email address: " + n.ToString());
					}
				}
				catch (LyncClientException ex)
				{
					if (TraceActive) TW(ex.ToString());
				}
				catch (SystemException ex)
				{
					if (this.IsLyncException(ex))
					{
						if (TraceActive) TW("Error: " + ex.ToString());
					}
					else
					{
						throw;
					}
				}
			}

			return occaContact;
		}
		#endregion

		#region GetStatusByLyncStatus
		/// <summary>
		/// Maps availability, plus the activity token for busy states, to a UserStatus.
		/// PresenceOnly deployments use one set of values (Offline, Online, Away, OnThePhone and so
		/// on) and other modes use another (Undefined, Available, Absent, InACall and so on). The
		/// mode's default is returned when no client is held or the availability is not listed.
		/// </summary>
		private UserStatus GetStatusByLyncStatus(ContactAvailability currentAvailability, string currentActivityString)
		{
			DeploymentMode deploymentMode = PresenceHelper.DeploymentMode;

			UserStatus userStatus;
			if (deploymentMode == DeploymentMode.PresenceOnly)
			{
				userStatus = UserStatus.Offline;
			}
			else
			{
				userStatus = UserStatus.Undefined; 
			}
			
			if (m_LyncClient == null)
			{
				return userStatus; 
			}

			LyncActivity lyncActivity;
			switch (currentAvailability)
			{
				case ContactAvailability.None :
				case ContactAvailability.Invalid :
				{
					if (deploymentMode == DeploymentMode.PresenceOnly)
					{
						userStatus = UserStatus.Offline;
					}
					else
					{
                        userStatus = UserStatus.Undefined; 
					}
					break;
				}
				case ContactAvailability.Free :
				{
					if (deploymentMode == DeploymentMode.PresenceOnly)
					{
						userStatus = UserStatus.Online;
					}
					else
					{
						userStatus = UserStatus.Available;
					}
					break;
				}
				case ContactAvailability.DoNotDisturb :
				{
					if (deploymentMode == DeploymentMode.PresenceOnly)
					{
						userStatus = UserStatus.DoNotDisturb;
					}
					else
					{
						userStatus = UserStatus.Busy;
					}
					break;
				}
				case ContactAvailability.TemporarilyAway :
				{
					if (deploymentMode == DeploymentMode.PresenceOnly)
					{
						userStatus = UserStatus.BeRightBack;
					}
					else
					{
						userStatus = UserStatus.TemporarilyAway;
					}
					break;
				}
				// In PresenceOnly mode every busy case gives OnThePhone. In other modes an
				// "in-a-meeting" activity gives InMeeting and anything else, including
				// "on-the-phone", gives InACall. For example, Busy with "in-a-meeting" outside
				// PresenceOnly gives InMeeting.
				case ContactAvailability.Busy :
				case ContactAvailability.BusyIdle :
				{
					lyncActivity = GetLyncActivityEnum(currentActivityString);
					if(lyncActivity == LyncActivity.OnThePhone)
					{
						if(deploymentMode == DeploymentMode.PresenceOnly)
						{
							userStatus = UserStatus.OnThePhone;
						}
						else
						{
							userStatus = UserStatus.InACall;
						}
					}
					else if(lyncActivity == LyncActivity.InAMeeting)
					{
						if(deploymentMode == DeploymentMode.PresenceOnly)
						{
							userStatus = UserStatus.OnThePhone;
						}
						else
						{
							userStatus = UserStatus.InMeeting;
						}
					}
					else
					{
						if(deploymentMode == DeploymentMode.PresenceOnly)
						{
							userStatus = UserStatus.OnThePhone;
						}
						else
						{
							userStatus = UserStatus.InACall;
						}
					}
					break;
				}
				// Idle-but-free, away and offline are all reported as one state: Away in
				// PresenceOnly mode, Absent otherwise.
				case ContactAvailability.FreeIdle :
				case ContactAvailability.Away :
				case ContactAvailability.Offline :
				{
					if (deploymentMode == DeploymentMode.PresenceOnly)
					{
						userStatus = UserStatus.Away;
					}
					else
					{
						userStatus = UserStatus.Absent;
					}
					break;
				}
				// Availability values not listed above keep the default chosen from the deployment
				// mode.
				default :
				{
					break;
				}
			}
			return userStatus;
		}
		#endregion
		
		#region GetLyncActivityEnum
		/// <summary>
		/// Matches activity tokens exactly and case-sensitively; null, empty and unknown strings
		/// give None. Of the results, only OnThePhone and InAMeeting change what
		/// GetStatusByLyncStatus returns.
		/// </summary>
		private static LyncActivity GetLyncActivityEnum(string activity)
		{
			if (String.IsNullOrEmpty(activity))
			{
				return LyncActivity.None;
			}
			switch(activity)
			{
				case "Away" :
					return LyncActivity.Away;
				case "BeRightBack" :
					return LyncActivity.BeRightBack;
				case "Busy" :
					return LyncActivity.Busy;
				case "DoNotDisturb" :
					return LyncActivity.DoNotDisturb;
				case "Free" :
					return LyncActivity.Free;
				case "in-a-conference" :
					return LyncActivity.InAConference;
				case "Inactive" :
					return LyncActivity.Inactive;
				case "in-a-meeting" :
					return LyncActivity.InAMeeting;
				case "in-presentation" :
					return LyncActivity.InPresentation;
				case "off-work" :
					return LyncActivity.OffWork;
				case "on-the-phone" :
					return LyncActivity.OnThePhone;
				default :
					return LyncActivity.None;
			}
		}
		#endregion

		#region Subscribe_ContactInformationChanged
		/// <summary>
		/// Method to subscribe to the change event of any lync contact infos
		/// </summary>
		private void Subscribe_ContactInformationChanged()
		{
			// Loops over a copy because the loop writes into m_dictContacts, and writing to a
			// dictionary while enumerating it throws. Each key is resolved again from its address,
			// since the stored value may be null or may belong to an earlier client.
			lock (m_dictContacts)
			{
				if (m_dictContacts != null && m_dictContacts.Count > 0)
				{
					Dictionary<string, Contact> dictTemp = new Dictionary<string, Contact>(m_dictContacts);
					foreach (var pair in dictTemp)
					{
						Contact c = null;
						c = m_LyncClient.ContactManager.GetContactByUri("sip:" + pair.Key);
						if (c != null)
						{
							//Add contact to ContactSubscription
							contactSubscription.AddContact(c);

							//Execute Subscription to receive the contact infos
							contactSubscription.Subscribe(ContactSubscriptionRefreshRate.Medium, this.subscriptionScope);

							OccaContact occaContact = this.GetOccaContact(c);
							// If no email arrives within GetOccaContact's window, the entry keeps
							// its previous value, which may be null, and no event is raised for
							// it.
							if (occaContact != null && !string.IsNullOrEmpty(occaContact.WorkEmail))
							{
								c.ContactInformationChanged += new EventHandler<ContactInformationChangedEventArgs>(Contact_ContactInformationChanged);
								// The indexer is used so that an existing key is overwritten
								// rather than raising a duplicate-key exception.
								m_dictContacts[occaContact.WorkEmail.ToLower()] = c;
								if (TraceActive) TW("Subscribe_ContactInformationChanged, updated the Lync contact with email <" + occaContact.WorkEmail + "> in the Lync contact list");
								
								if (LyncContact_PresenceStateChanged != null)
								{
									LyncContact_PresenceStateChanged(this, new OccaContactEventArgs(occaContact));
								}
							}
						}
					}
				}
			}
		}
		#endregion

		#region Unsubscribe_ContactInformationChanged
		/// <summary>
		/// Method to unsubscribe from the contact information changed event of any lync contact infos
		/// </summary>
		private void Unsubscribe_ContactInformationChanged()
		{
			lock (m_dictContacts)
			{
				if (m_dictContacts != null && m_dictContacts.Count > 0)
				{
					Dictionary<string, Contact> dictTemp = new Dictionary<string, Contact>(m_dictContacts);
					foreach (var pair in dictTemp)
					{
						Contact c = pair.Value;
						OccaContact occaContact = new OccaContact(null, pair.Key, null, null, pair.Key, pair.Key, null, UserStatus.Undefined);
						if (c != null)
						{
							// Removing a newly created delegate works because delegate equality
							// compares the target and the method.
							c.ContactInformationChanged -= new EventHandler<ContactInformationChangedEventArgs>(Contact_ContactInformationChanged);
							c = null;
							m_dictContacts[occaContact.WorkEmail.ToLower()] = c;
							if (TraceActive) TW("Unsubscribe_ContactInformationChanged, updated the Lync contact to null with email <" + occaContact.WorkEmail + "> in the Lync contact list");

							if (LyncContact_PresenceStateChanged != null && occaContact != null)
							{
								LyncContact_PresenceStateChanged(this, new OccaContactEventArgs(occaContact));
							}
						}
					}
				}
			}
		}
		#endregion

		#region Event handler functions
		#region Contact_ContactInformationChanged
		/// <summary>
		/// Ignores changes that do not include Availability. Otherwise it rebuilds the whole
		/// OccaContact, which can block this event thread for up to 10 s while GetOccaContact polls
		/// for the email.
		/// </summary>
		private void Contact_ContactInformationChanged(object source, ContactInformationChangedEventArgs data)
		{
			if (data.ChangedContactInformation.Contains(ContactInformationType.Availability))
			{
				if (TraceActive) TWE("Contact_ContactInformationChanged", null);

				Contact c = (Contact)source;
				if (m_LyncClient.State == ClientState.SignedIn && c != null)
				{
					OccaContact occaContact = GetOccaContact(c);
					if (LyncContact_PresenceStateChanged != null && occaContact != null)
					{
						LyncContact_PresenceStateChanged(this, new OccaContactEventArgs(occaContact));
					}
				}
				if (TraceActive) TWL("Contact_ContactInformationChanged", null);
			}
		}
		#endregion

		#region Client_StateChanged
		/// <summary>
		/// On sign-in it stops the timer and re-subscribes the stored contacts. On signing out or
		/// signed out it starts the timer and unsubscribes, but only when the timer is not already
		/// running, so repeated sign-out notifications unsubscribe just once.
		/// </summary>
		void Client_StateChanged(object sender, ClientStateChangedEventArgs e)
		{
			if (TraceActive) TWE("Client_StateChanged", "OldState: " + e.OldState.ToString() + " - NewState: " + e.NewState.ToString());

			if (m_LyncClient.State == ClientState.SignedIn)
			{
				if (TraceActive) TW("Client_StateChanged, ClientState is SignedIn, listen to Lync contact events");
				m_TimerLyncReconnection.Stop();
				/* SI-576443   pause before adding Contact_ContactInformationChanged event */
				Thread.Sleep(500);
				Subscribe_ContactInformationChanged();
			}
			else if (m_LyncClient.State == ClientState.SigningOut || m_LyncClient.State == ClientState.SignedOut)
			{
				if (!m_TimerLyncReconnection.Enabled)
				{
					if (TraceActive) TW("Client_StateChanged, ClientState is SigningOut/SignedOut, stop listening to Lync contact events");
					m_TimerLyncReconnection.Start();
					Unsubscribe_ContactInformationChanged();
				}
			}

			if (TraceActive) TWL("Client_StateChanged", null);
		}
		#endregion

		#region Client_ClientDisconnected
		void Client_ClientDisconnected(object sender, EventArgs e)
		{
			if (TraceActive) TWE("Client_ClientDisconnected", null);

			if (TraceActive) TWL("Client_ClientDisconnected", null);
		}
		#endregion

		#region TimerLyncReconnection_Elapsed
		/// <summary>
		/// With no client held, it tries to connect. With a client in the Invalid state, it
		/// detaches the handlers, unsubscribes, drops the client and tries again. In any other
		/// state it waits for Client_StateChanged. The timer stops once a signed-in client is held.
		/// </summary>
		private void TimerLyncReconnection_Elapsed(object sender, ElapsedEventArgs e)
		{
			if (TraceActive) TW("TimerLyncReconnection_Elapsed");

			if (m_LyncClient == null)
			{
				GetLyncClient(null);
			}
			else
			{
				if (m_LyncClient.State == ClientState.Invalid)
				{
					if (TraceActive) TW("TimerLyncReconnection_Elapsed, ClientState is invalid - Releasing current LyncClient");
					m_LyncClient.StateChanged -= new EventHandler<ClientStateChangedEventArgs>(Client_StateChanged);
					m_LyncClient.ClientDisconnected -= new EventHandler(Client_ClientDisconnected);
					Unsubscribe_ContactInformationChanged();
					m_LyncClient = null;
					GetLyncClient(null);
				}
			}
			if (m_LyncClient != null && m_LyncClient.State == ClientState.SignedIn)
			{
				m_TimerLyncReconnection.Stop();
			}
		}
		#endregion
		#endregion

		#region IDisposable members
		#region Dispose
		/// <summary>Disposes the object.</summary>
		public void Dispose()
		{
			if (TraceActive) TWE("Dispose Lync object", null);
			Dispose(true);
			// Keeps the finalizer from running its own unsubscribe after Dispose has already
			// released everything.
			GC.SuppressFinalize(this);
			if (TraceActive) TWL("Dispose Lync object", null);
		}
		#endregion

		#region Dispose
		/// <summary>
		/// Managed resources are released only when disposing is true. Setting m_disposed makes any
		/// later call a no-op apart from tracing.
		/// </summary>
		private void Dispose(bool disposing)
		{
			if (TraceActive) TWE("Dispose private", null);
			if (!m_disposed)
			{
				if (disposing)
				{
					// release resources here
					if (m_TimerLyncReconnection != null)
					{
						m_TimerLyncReconnection.Stop();
						m_TimerLyncReconnection.Dispose();
					}
					if (m_LyncClient != null)
					{
						m_LyncClient.StateChanged -= new EventHandler<ClientStateChangedEventArgs>(Client_StateChanged);
						m_LyncClient.ClientDisconnected -= new EventHandler(Client_ClientDisconnected);
						Unsubscribe_ContactInformationChanged();
						m_LyncClient = null;
					}
				}
				m_disposed = true;
			}
			if (TraceActive) TWL("Dispose private", null);
		}
		#endregion
		#endregion

		#region Tracing
		/// <summary>
		/// Read on every access, so tracing follows the current global setting.
		/// </summary>
		private bool TraceActive { get { return Siemens.Diagnostics.Trace.Active; } }
		/// <summary>
		/// Writes entry markers; for example, TWE("Dispose private", null) writes "Lync: Dispose
		/// private (E)". TWL writes the matching "(L)" exit line, appending the return value when
		/// one is given.
		/// </summary>
		private void TWE(string sName, string sParameters)
		{
			if (string.IsNullOrEmpty(sParameters))
			{
				TW(sName + " (E)");
			}
			else
			{
				TW(sName + " (E) - " + sParameters);
			}
		}
		private void TWL(string sName, object oReturn)
		{
			if (oReturn == null)
			{
				TW(sName + " (L)");
			}
			else
			{
				TW(sName + " (L) - Return = " + oReturn.ToString());
			}
		}
		private void TW(string sText)
		{
			// Every trace line is prefixed with "Lync: " so these entries can be told apart from
			// other output.
			Siemens.Diagnostics.Trace.WriteLine("Lync: " + sText, "SSCDS");
		}
		#endregion
	}
}
