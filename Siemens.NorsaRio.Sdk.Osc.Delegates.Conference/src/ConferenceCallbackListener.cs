using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Conference
{
	using CommonCallbackListener = Siemens.NorsaRio.Sdk.Osc.Common.CommonCallbackListener;
	/// <summary> Interface for receiving callbacks / notifications from the Conference
	/// API.
	/// </summary>
	public interface ConferenceCallbackListener : CommonCallbackListener
	{
		
		/// <summary> Base class method for receiving notification of the result of
		/// creating the conference window..
		/// </summary>
		/// <param name="result">The result of creating the conference window.
		/// </param>
		/// <param name="context">The user defined context given when the method
		/// showConferenceWindow was initially invoked.
		/// </param>
		void  onShowConferenceWindow(ExecutionResult result, object context);
		
		/// <summary> Base class method for receiving notification of the result of
		/// creating the Showschedule conference window.
		/// </summary>
		/// <param name="result">The result of creating the create schedule conference window.
		/// </param>
		/// <param name="context">The user defined context given when the method
		/// showScheduleConferenceWindow was initially invoked.
		/// </param>
		void onShowScheduleConferenceWindow(ExecutionResult result, object context);

		/// <summary> Base class method for receiving notification of the result of
		/// creating the ad hoc conference.
		/// </summary>
		/// <param name="result">The result of creating the ad hoc conference.
		/// </param>
		/// <param name="context">The user defined context given when the method
		/// startAdHocConference was initially invoked.
		/// </param>
		void onStartAdHocConference(ExecutionResult result, object context);

		/// <summary>
		/// This receives the outcome of startAdHocConference2. It is separate from
		/// onStartAdHocConference, which serves the first-generation start call, and the context is
		/// the object passed with that request.
		/// </summary>
		void onStartAdHocConference2(ExecutionResult result, object context);

		/// <summary> Base class method for receiving notification of the result of
		/// retrieving the set of available web conference provider types.
		/// </summary>
		/// <param name="result">The result of retrieving the set of available web
		/// conference provider types.
		/// </param>
		/// <param name="types">The set of available web conference provider types if the
		/// result is success, i.e &lt;see cref="ExecutionResult.SUCCESS"/&gt;
		/// </param>
		/// <param name="context">The user defined context given when the method
		/// getAvailableWebConferenceProviderTypes was initially invoked.
		/// </param>
		void onGetAvailableWebConferenceProviderTypes(ExecutionResult result, int[] types, object context);
		
		/// <summary> Base class method for receiving notification of the result of
		/// retrieving the set of configured web conference provider instances.
		/// </summary>
		/// <param name="result">The result of retrieving the set of configured web
		/// conference provider instances.
		/// </param>
		/// <param name="instances">The set of configured web conference provider
		/// instances, if the result is success i.e
		/// &lt;see cref="ExecutionResult.SUCCESS"/&gt;
		/// </param>
		/// <param name="context">The user defined context given when the method
		/// getconfiguredWebconferenceProviderInstances was initially invoked.
		/// </param>
		void onGetConfiguredWebConferenceProviderInstances(ExecutionResult result,
							  WebConferenceProvider[] instances, object context);
		
		/// <summary> Base class method for receiving notification of the result of
		/// creating a conference.
		/// </summary>
		/// <param name="result">The result of creating a conference.
		/// </param>
		/// <param name="conference">The created conference if the result is success 
		/// i.e &lt;see cref="ExecutionResult.SUCCESS"/&gt; <see cref="ExecutionResult.DELETED"/&gt;
		/// </param>
		/// <param name="context">The user defined context given when the method
		/// createConference was initially invoked.
		/// </param>
		void  onCreateConference(ExecutionResult result, ConferenceRecord conference, object context);
		
		/// <summary> Base class method for receiving notification of the result of
		/// deleting a conference.
		/// </summary>
		/// <param name="result">The result of deleting a conference.
		/// </param>
		/// <param name="context">The user defined context given when the method
		/// deleteConference was initially invoked.
		/// </param>
		void  onDeleteConference(ExecutionResult result, object context);
		
		/// <summary> Base class method for receiving notification of the result of
		/// starting a conference.
		/// </summary>
		/// <param name="result">The result of starting a conference.
		/// </param>
		/// <param name="context">The user defined context given when the method
		/// startConference was initially invoked.
		/// </param>
		void onStartConference(ExecutionResult result, object context);

		/// <summary>
		/// This receives the outcome of startConference2, which also takes a ConferenceType. It is
		/// separate from onStartConference, and the context is the object passed with that request.
		/// </summary>
		void onStartConference2(ExecutionResult result, object context);
		
		/// <summary> Base class method for receiving notification of the result of
		/// stopping a conference.
		/// </summary>
		/// <param name="result">The result of stopping a conference.
		/// </param>
		/// <param name="context">The user defined context given when the method
		/// stopconference was initially invoked.
		/// </param>
		void  onStopConference(ExecutionResult result, object context);
		
		/// <summary> Base class method for receiving notification of the result of
		/// retrieving a conference.
		/// </summary>
		/// <param name="result">The result of retrieving a conference.
		/// </param>
		/// <param name="conference">The conference if the result is success i.e &lt;see cref="ExecutionResult.SUCCESS"/&gt; 
		///											&lt;see cref="ExecutionResult.DELETED"/&gt;
		/// </param>
		/// <param name="context">The user defined context given when the method
		/// getConference was initially invoked.
		/// </param>
		void  onGetConference(ExecutionResult result, ConferenceRecord conference, object context);
		
		/// <summary> Base class method for receiving notification of the result of
		/// retrieving conferences.
		/// </summary>
		/// <param name="result">The result of retrieving conferences.
		/// </param>
		/// <param name="conferences">The conferences if the result is success i.e
		/// &lt;see cref="ExecutionResult.SUCCESS"/&gt;
		/// </param>
		/// <param name="context">The user defined context given when the method
		/// getConferences was initially invoked.
		/// </param>
		void  onGetConferences(ExecutionResult result, ConferenceRecord[] conferences, object context);

		/// <summary> Base class method for receiving notification of the result of
		/// saving conferences.
		/// </summary>
		/// <param name="result">The result of saving conference.
		/// </param>
		/// <param name="conference">The conference if the result is success i.e
		/// &lt;see cref="ExecutionResult.SUCCESS"/&gt;
		/// </param>
		/// <param name="context">The user defined context given when the method
		/// saveConference was initially invoked.
		/// </param>
		void onSaveConference(ExecutionResult result, ConferenceRecord conference, object context);
	}
}
