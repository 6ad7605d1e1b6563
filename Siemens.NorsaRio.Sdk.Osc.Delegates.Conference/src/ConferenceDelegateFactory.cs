namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Conference
{
	using AbstractDelegateFactory = Siemens.NorsaRio.Sdk.Osc.Common.AbstractDelegateFactory;

	/// <summary>
	/// Factory for instances which implement the ConferenceDelegate interface.
	/// </summary>
	public class ConferenceDelegateFactory
	{
		private ConferenceDelegateFactory() {}
		/// <summary>
		/// Each call asks the shared AbstractDelegateFactory for the ConferenceDelegate
		/// implementation and casts the result. The cast throws if the returned object does not
		/// implement ConferenceDelegate.
		/// </summary>
		public static ConferenceDelegate getInstance()
		{
			return (ConferenceDelegate) AbstractDelegateFactory.getInstance(typeof(ConferenceDelegate));
		}
	}
}
