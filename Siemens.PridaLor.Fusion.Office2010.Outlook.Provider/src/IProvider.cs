/*
 * Declares the start and stop contract for providers, plus a callback interface that reports
 * presence and media state changes for each user ID.
 */
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Provider
{
	public interface IProvider {
		void start();
		void stop();
	}

	public interface IUserPresenceProviderListener
	{
		void onPresenceStateForUserChanged(string userId, UserPresenceState userPresenceState);
		void onMediaStateForUserChanged(string userId, MediaState[] mediaStates);
	}
}
