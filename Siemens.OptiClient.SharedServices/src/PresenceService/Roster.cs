/*
 * Specializes the presence roster for a shared services provider. It keys entries by lowercased id
 * and keeps the subscription mode and reciprocation settings in step with the provider's presence
 * parameters. Add, Remove and Clear are internal, so only this assembly changes the roster's
 * contents.
 */
using Siemens.OptiClient.Plugins.Providers;
using Siemens.OptiClient.PresenceService;
using Siemens.Runtime;
using System.Collections.Generic;

namespace Siemens.OptiClient.SharedServices.PresenceService
{
	public class Roster : Siemens.OptiClient.PresenceService.Roster
	{
		private SharedServicesProvider m_provider;

		private string m_sOwnId = "";

		/// <summary>
		/// A provider of any other type leaves m_provider null and the own id empty, leaves the
		/// base settings untouched, and makes both change requests fail.
		/// </summary>
		public Roster(Provider provider)
		{
			m_provider = (provider as SharedServicesProvider);
			if (m_provider != null)
			{
				m_sOwnId = m_provider.Parameters.Connection.SymUserId.ToLowerInvariant();
				base.SubscriptionMode = m_provider.Parameters.Presence.SubscriptionMode;
				base.ReciprocteRequests = m_provider.Parameters.Presence.ReciprocateRequests;
			}
		}

		internal void Add(RosterItem itemAdd)
		{
			// The user's own SymUserId, compared ignoring case, is skipped, so the user never
			// appears in their own roster.
			if (!(itemAdd.Id.ToLowerInvariant() == m_sOwnId))
			{
				// The key is lowercased, matching the lookup in Remove.
				base.Add(itemAdd.Id.ToLowerInvariant(), itemAdd);
			}
		}

		internal void Remove(RosterItem itemRemove)
		{
			if (base.ContainsKey(itemRemove.Id.ToLowerInvariant()))
			{
				base.Remove(itemRemove.Id.ToLowerInvariant());
			}
		}

		internal void Clear()
		{
			base.Clear();
		}

		public override ResultArgs ChangeSubscriptionModeRequest(SubscriptionModes eSubscriptionMode)
		{
			if (m_provider != null)
			{
				// The mode is written to the provider parameters first and then read back into the
				// base, so the roster shows what the parameters actually hold.
				m_provider.Parameters.Presence.SubscriptionMode = eSubscriptionMode;
				base.SubscriptionMode = m_provider.Parameters.Presence.SubscriptionMode;
				return new ResultArgs(true);
			}
			return new ResultArgs(false);
		}

		public override ResultArgs ChangeReciprocateRequestsRequest(bool bReciprocateRequests)
		{
			if (m_provider != null)
			{
				m_provider.Parameters.Presence.ReciprocateRequests = bReciprocateRequests;
				base.ReciprocteRequests = m_provider.Parameters.Presence.ReciprocateRequests;
				return new ResultArgs(true);
			}
			return new ResultArgs(false);
		}
	}
}
