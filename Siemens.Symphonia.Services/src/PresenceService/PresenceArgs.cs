/*
 * Result types for presence subscriptions and status queries. Each class has three internal
 * constructors. With no argument the result is unsuccessful and its payload null; with an
 * exception, the exception goes to the base; with a payload array, the result is successful and
 * keeps a reference to that array. These classes add no way to change the payload afterwards.
 */
using System;
using Siemens.Symphonia.Services.PresenceWebService;
using Siemens.Symphonia.Services.PresenceWebService31;
using PresenceUserStatus = Siemens.Symphonia.Services.PresenceWebService31.PresenceUserStatus;
using PresenceACLInfo = Siemens.Symphonia.Services.PresenceWebService31.PresenceACLInfo;


namespace Siemens.Symphonia.Services.PresenceService
{
	public class SubscribeAllResultArgs : ServiceResultArgs
	{
		private PresenceACLInfo[]		 m_PresenceACLInfos;


		internal SubscribeAllResultArgs ()
			: base (false)
		{
		}

		internal SubscribeAllResultArgs (Exception ex)
			: base (ex)
		{
		}

		internal SubscribeAllResultArgs (PresenceACLInfo[] PresenceACLInfos)
			: base (true)
		{
			m_PresenceACLInfos = PresenceACLInfos;
		}

		public PresenceACLInfo[] PresenceACLInfos
		{
			get
			{
				return m_PresenceACLInfos;
			}
		}
	}

	public class SubscribeListResultArgs : ServiceResultArgs
	{
		private string[]	m_sPresentities;



		internal SubscribeListResultArgs ()
			: base (false)
		{
		}

		internal SubscribeListResultArgs (Exception ex)
			: base (ex)
		{
		}

		internal SubscribeListResultArgs (string[] sPresentities)
			: base (true)
		{
			m_sPresentities = sPresentities;
		}
		public string[] Presentities
		{
			get
			{
				return m_sPresentities;
			}
		}
	}

	//
	// class UserPresenceStatusResultArgs31
	//
	public class UserPresenceStatusResultArgs31 : ServiceResultArgs
	{
		private PresenceUserStatus[] m_PresenceUserStates;


		internal UserPresenceStatusResultArgs31 ()
			: base (false)
		{
		}

		internal UserPresenceStatusResultArgs31 (Exception ex)
			: base (ex)
		{
		}

		internal UserPresenceStatusResultArgs31 (PresenceUserStatus[] PresenceUserStates)
			: base (true)
		{
			m_PresenceUserStates = PresenceUserStates;
		}

		public PresenceUserStatus[] PresenceUserStates
		{
			get
			{
				return m_PresenceUserStates;
			}
		}
	}
}
