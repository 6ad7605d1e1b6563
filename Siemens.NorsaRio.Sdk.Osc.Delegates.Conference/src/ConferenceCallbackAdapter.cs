using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Conference
{
	/// <summary> Provides skeletons for the various methods of the ConferenceCallbackListener
	/// interface. This class is provided as a convenience for those developers
	/// not wanting to implement the entire set of methods, by basically defaulting
	/// unimplemented methods. You may implement your own interface from scratch or
	/// from this base class easily reducing the work having to be done in your class
	/// considerably.
	/// </summary>
	public class ConferenceCallbackAdapter : ConferenceCallbackListener
	{
		/// <summary>
		/// Every callback in this adapter has an empty body, so a subclass overrides only the
		/// results it cares about and the rest are silently dropped. Override onFault as well if
		/// failures should be noticed, because its default also does nothing.
		/// </summary>
		public virtual void onShowConferenceWindow(ExecutionResult result, object context)
		{
		}
		
		public virtual void onShowCreateAdHocConferenceWindow(ExecutionResult result, object context)
		{
		}
		
		/// <summary>
		/// Completion of startAdHocConference arrives here. The result of startAdHocConference2
		/// arrives separately in onStartAdHocConference2, so overriding only one of them misses the
		/// other request's outcome.
		/// </summary>
		public virtual void  onStartAdHocConference(ExecutionResult result, object context)
		{
		}
		
		public virtual void onStartAdHocConference2(ExecutionResult result, object context)
		{
		}
		
		/// <summary>
		/// The types array is meant to be read only when the result reports success, so an override
		/// should check the result before using it.
		/// </summary>
		public virtual void  onGetAvailableWebConferenceProviderTypes(ExecutionResult result, int[] types, object context)
		{
		}
		
		public virtual void  onGetConfiguredWebConferenceProviderInstances(ExecutionResult result, WebConferenceProvider[] instances, object context)
		{
		}
		
		/// <summary>
		/// The conference record is meant to be read only on a successful result, so an override
		/// should check the result before dereferencing it.
		/// </summary>
		public virtual void  onCreateConference(ExecutionResult result, ConferenceRecord conference, object context)
		{
		}
		
		public virtual void  onDeleteConference(ExecutionResult result, object context)
		{
		}
		
		/// <summary>
		/// Results of startConference come here, while startConference2 reports to
		/// onStartConference2, so both need overriding to observe every start request.
		/// </summary>
		public virtual void onStartConference(ExecutionResult result, object context)
		{
		}
		
		public virtual void onStartConference2(ExecutionResult result, object context)
		{
		}
		
		public virtual void  onStopConference(ExecutionResult result, object context)
		{
		}
		
		public virtual void  onGetConference(ExecutionResult result, ConferenceRecord conference, object context)
		{
		}
		
		public virtual void  onGetConferences(ExecutionResult result, ConferenceRecord[] conferences, object context)
		{
		}
		
		public virtual void  onSaveConference(ExecutionResult result, ConferenceRecord conference, object context)
		{
		}

		public virtual void onShowScheduleConferenceWindow(ExecutionResult result, object context)
		{
		}
		
		/// <summary>
		/// This receives the exception and the caller's context object. The default body swallows
		/// the fault.
		/// </summary>
		public virtual void  onFault(System.Exception exception, object context)
		{
		}
	}
}
