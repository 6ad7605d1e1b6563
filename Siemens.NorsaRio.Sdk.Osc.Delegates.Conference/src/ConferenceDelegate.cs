using Siemens.NorsaRio.Sdk.Osc.Common.Exception;
using Siemens.NorsaRio.Sdk.Osc.Communication.Request;
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Conference
{
	/// <summary> This class provides all of the Conference APIs for the OSCServer
	/// application. The following table lists the available Conference APIs.
	/// Refer to &lt;see cref="ConferenceCallbackListener"/&gt; for results from
	/// the Conference requests.
	/// 
	/// <table cellPadding="5" border="0" cellSpacing="0">
	///      <tr><td>Method </td><td>   Asynchronous version    </td><td>Description</td></tr>
	///	    <tr><td>&lt;see cref="ConferenceDelegate.showConferenceWindow"/&gt;  </td><td> &lt;see cref="ConferenceDelegate.showConferenceWindow(ConferenceCallbackListener, RequestParams)"/&gt;   </td><td>Launch the conference window. </td></tr>
	///     <tr><td>&lt;see cref="ConferenceDelegate.showCreateAdHocConferenceWindow(AdHocConferenceParticipant[])"/&gt; </td><td>&lt;see cref="ConferenceDelegate.showCreateAdHocConferenceWindow(AdHocConferenceParticipant[],bool,ConferenceCallbackListener,RequestParams)"/&gt;</td>
	/// 			<td>Launch the conference window with ad hoc participants.</td></tr>
	///      <tr><td>&lt;see cref="ConferenceDelegate.showScheduleConferenceWindow(String[])"/&gt;  </td><td> &lt;see cref="ConferenceDelegate.showScheduleConferenceWindow(String[], ConferenceCallbackListener, RequestParams)"/&gt;   </td><td>Launch the shedule conference window. </td></tr>
	///     <tr><td>&lt;see cref="ConferenceDelegate.startAdHocConference(AdHocConferenceParticipant[])"/&gt;            </td><td>&lt;see cref="ConferenceDelegate.startAdHocConference(AdHocConferenceParticipant[],ConferenceCallbackListener,RequestParams)"/&gt;          </td>
	/// 			<td>Start an ad hoc conference.</td></tr>
	///     <tr><td>&lt;see cref="ConferenceDelegate.getAvailableWebConferenceProviderTypes()"/&gt;   </td><td>&lt;see cref="ConferenceDelegate.getAvailableWebConferenceProviderTypes(ConferenceCallbackListener,RequestParams)"/&gt;  </td>
	/// 			<td>Get the available web conference provider types.</td></tr>
	///     <tr><td>&lt;see cref="ConferenceDelegate.getConfiguredWebConferenceProviderInstances(int)"/&gt; </td><td>&lt;see cref="ConferenceDelegate.getConfiguredWebConferenceProviderInstances(int,ConferenceCallbackListener,RequestParams)"/&gt;</td>
	/// 			<td>Get the configured web conference provider instances.</td></tr>
	///     <tr><td>&lt;see cref="ConferenceDelegate.createConference(ConferenceCreatorAttributes,ConferenceAttributes,VoiceConference,WebConference,ConferenceParticipant[])"/&gt; </td><td>&lt;see cref="ConferenceDelegate.createConference(ConferenceCreatorAttributes,ConferenceAttributes,VoiceConference,WebConference,ConferenceParticipant[],ConferenceCallbackListener,RequestParams)"/&gt;</td>
	/// 			<td>Create a conference.</td></tr>
	///     <tr><td>&lt;see cref="ConferenceDelegate.deleteConference(string)"/&gt;  </td><td>&lt;see cref="ConferenceDelegate.deleteConference(string,ConferenceCallbackListener,RequestParams)"/&gt;             </td>
	/// 			<td>Deletes the conference which was created through Conference Unit.</td></tr>
	///     <tr><td>&lt;see cref="ConferenceDelegate.startConference(string)"/&gt;  </td><td>&lt;see cref="ConferenceDelegate.startConference(string,ConferenceCallbackListener,RequestParams)"/&gt;</td>
	/// 			<td>Starts the conference.</td></tr>
	/// 	<tr><td>&lt;see cref="ConferenceDelegate.stopConference(string)"/&gt;    </td><td>&lt;see cref="ConferenceDelegate.stopConference(string,ConferenceCallbackListener,RequestParams)"/&gt;</td>
	/// 			<td>Stops the conference.</td></tr>
	///     <tr><td>&lt;see cref="ConferenceDelegate.getConference(string)"/&gt;   </td><td>&lt;see cref="ConferenceDelegate.getConference(string,ConferenceCallbackListener,RequestParams)"/&gt;</td>
	/// 			<td>Gets the conferences for the given conference id.</td></tr>
	///     <tr><td>&lt;see cref="ConferenceDelegate.getConferences()"/&gt;  </td><td>&lt;see cref="ConferenceDelegate.getConferences(ConferenceCallbackListener,RequestParams)"/&gt;           </td>
	/// 			<td>Return all the conferences the conference mgr has created.</td></tr>
	/// </table>
	/// 
	/// &lt;br&gt;&lt;b&gt;See Also...&lt;/b&gt;
	/// &lt;br&gt;&lt;tt&gt;&lt;see cref="ConferenceCallbackAdapter"/&gt;&lt;/tt&gt; for a check list of methods which must be implemented.
	/// </summary>
	public interface ConferenceDelegate
	{
		/// <summary> Launch the conference window.
		/// 
		/// </summary>
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if the delegate is not properly initialised.
		/// </exception>
		void showConferenceWindow();
		
		/// <summary> Launch the conference window.
		/// 
		/// </summary>
		/// <param name="reqParams">RequestParams concerning the current request.
		/// Use RequestParams.Builder to create an instance
		/// </param>
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if the delegate is not properly initialised.
		/// </exception>
		void showConferenceWindow(RequestParams reqParams);
		
		/// <summary> Asynchronous version of showConferenceWindow.
		/// 
		/// </summary>
		/// <param name="listener">The listener who receives callbacks from this
		/// method.
		/// </param>
		/// <param name="reqParams">RequestParams concerning the current request.
		/// Use RequestParams.Builder to create an instance
		/// </param>
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if the delegate is not properly initialised.
		/// </exception>
		/// <exception cref="NullPointerException">
		/// if the listener is null.
		/// </exception>
		void showConferenceWindow(ConferenceCallbackListener listener, RequestParams reqParams);

		/// <summary> Launch the conference window with ad hoc participants.
		/// 
		/// </summary>
		/// <param name="participants">A list of Ad Hoc Conference Participants.</param>
		/// 
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if the delegate is not properly initialised.
		/// </exception>
		void showCreateAdHocConferenceWindow(AdHocConferenceParticipant[] participants);
		
		/// <summary> Launch the conference window with ad hoc participants.
		/// 
		/// </summary>
		/// <param name="participants">Participants for which ad hoc conference has to be created.</param>
		/// <param name="reqParams">RequestParams concerning the current request.
		/// Use RequestParams.Builder to create an instance</param>
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if the delegate is not properly initialised.
		/// </exception>
		void showCreateAdHocConferenceWindow(AdHocConferenceParticipant[] participants, RequestParams reqParams);

		/// <summary> Launch the conference window with ad hoc participants.
		/// 
		/// </summary>
		/// <param name="participants">Participants for which ad hoc conference has to be created.</param>
		/// <param name="tryWithoutWindow">If true an ad hoc conference without conference window
		///									will be tried.
		///									if false conference window will be launched.</param>
		/// <param name="listener">The listener who receives callbacks from this method.</param>
		/// <param name="reqParams">RequestParams concerning the current request.
		/// Use RequestParams.Builder to create an instance</param>
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if the delegate is not properly initialised.
		/// </exception>
		void showCreateAdHocConferenceWindow(AdHocConferenceParticipant[] participants, bool tryWithoutWindow,
							  ConferenceCallbackListener listener, RequestParams reqParams);

		/// <summary> Launch the shedule conference window.
		/// 
		/// </summary>
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if the delegate is not properly initialised.
		/// </exception>
		void showScheduleConferenceWindow(string[] phoneNumbers);

		/// <summary> Launch the shedule conference window.
		/// 
		/// </summary>
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if the delegate is not properly initialised.
		/// </exception>
		void showScheduleConferenceWindow(string[] phoneNumbers, RequestParams reqParams);

		/// <summary> Launch the shedule conference window.
		/// 
		/// </summary>
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if the delegate is not properly initialised.
		/// </exception>
		void showScheduleConferenceWindow(string[] phoneNumbers, ConferenceCallbackListener listener, RequestParams reqParams);

		/// <summary> 
		/// Start an ad hoc conference.
		/// 
		/// </summary>
		/// <param name="participants">A list of Ad Hoc Conference Participants.</param>
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if the delegate is not properly initialised.
		/// </exception>
		void startAdHocConference(AdHocConferenceParticipant[] participants);
		
		/// <summary>
		/// Start an ad hoc conference.
		/// 
		/// </summary>
		/// <param name="participants">A list of Ad Hoc Conference Participants.</param>
		/// <param name="reqParams">RequestParams concerning the current request.
		/// Use RequestParams.Builder to create an instance</param>
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if the delegate is not properly initialised.
		/// </exception>
		void startAdHocConference(AdHocConferenceParticipant[] participants, RequestParams reqParams);
		
		/// <summary>
		/// Asynchronous version of startAdHocConference.
		/// 
		/// </summary>
		/// <param name="participants">A list of Ad Hoc Conference Participants.</param>
		/// <param name="listener">The listener who receives callbacks from this method.</param>
		/// <param name="reqParams">RequestParams concerning the current request.
		/// Use RequestParams.Builder to create an instance</param>
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if the delegate is not properly initialised.
		/// </exception>
		void startAdHocConference(AdHocConferenceParticipant[] participants,
							  ConferenceCallbackListener listener, RequestParams reqParams);

		/// <summary>
		/// This is the extended ad hoc start. Instead of a phone-number list, it takes the same
		/// creator, attributes, voice, web and participant parts as createConference. A null
		/// webConf is possible for voice-only use, subject to the server.
		/// </summary>
		void startAdHocConference2(ConferenceCreatorAttributes creatorAttributes, ConferenceAttributes attributes,
							  VoiceConference voiceConf, WebConference webConf, ConferenceParticipant[] participants);

		/// <summary>
		/// This behaves like the overload above but carries RequestParams, which are built with
		/// RequestParams.Builder.
		/// </summary>
		void startAdHocConference2(ConferenceCreatorAttributes creatorAttributes, ConferenceAttributes attributes,
							  VoiceConference voiceConf, WebConference webConf, ConferenceParticipant[] participants, RequestParams reqParams);

		/// <summary>
		/// This is the asynchronous form. Its result arrives in
		/// ConferenceCallbackListener.onStartAdHocConference2, not in onStartAdHocConference, and
		/// the context travels in reqParams.
		/// </summary>
		void startAdHocConference2(ConferenceCreatorAttributes creatorAttributes, ConferenceAttributes attributes,
							  VoiceConference voiceConf, WebConference webConf, ConferenceParticipant[] participants,
							  ConferenceCallbackListener listener, RequestParams reqParams);

		/// <summary> 
		/// Retrieves the set of web conference provider types supported by the system.
		/// 
		/// </summary>
		/// <returns>
		///The array of web conference provider types supported by the system.
		/// </returns>
		/// 
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if application is not logged in yet.
		/// </exception>
		int[] getAvailableWebConferenceProviderTypes();
		
		/// <summary> 
		/// Retrieves the set of web conference provider types supported by the system.
		/// 
		/// </summary>
		/// <param name="reqParams">RequestParams concerning the current request.
		/// Use RequestParams.Builder to create an instance</param>
		/// <returns>
		///The array of web conference provider types supported by the system.
		/// </returns>
		/// 
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if application is not logged in yet.
		/// </exception>
		int[] getAvailableWebConferenceProviderTypes(RequestParams reqParams);
		
		/// <summary> 
		/// Asynchronous version of getAvailableWebConferenceProviderTypes.
		/// 
		/// </summary>			
		/// <param name="listener">The listener who receives callbacks from this method.</param>
		/// <param name="reqParams">RequestParams concerning the current request.
		/// Use RequestParams.Builder to create an instance</param>
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if application is not logged in yet.
		/// </exception>
		/// <exception cref="NullPointerException">
		/// if the listener is null.
		/// </exception>
		void getAvailableWebConferenceProviderTypes(ConferenceCallbackListener listener, RequestParams reqParams);
		
		/// <summary> 
		/// Retrieves the set of configured web conference provider instances.
		/// 
		/// </summary>
		/// <param name="providerType">The web conference provider type.
		/// </param>
		/// <returns>
		/// The configured web conferencing provider Instances.
		/// </returns>
		/// 
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if application is not logged in yet.
		/// </exception>
		/// 
		/// <exception cref="IllegalArgumentException">
		/// if the provider type is invalid.
		/// </exception>
		/// 
		WebConferenceProvider[] getConfiguredWebConferenceProviderInstances(int providerType);
		
		/// <summary> 
		/// Retrieves the set of configured web conference provider instances.
		/// 
		/// </summary>
		/// <param name="providerType">The web conference provider type.
		/// </param>
		/// <param name="reqParams">RequestParams concerning the current request.
		/// Use RequestParams.Builder to create an instance</param>
		/// <returns>
		/// The configured web conferencing provider Instances.
		/// </returns>
		/// 
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if application is not logged in yet.
		/// </exception>
		/// 
		/// <exception cref="IllegalArgumentException">
		/// if the provider type is invalid.
		/// </exception>
		/// 
		WebConferenceProvider[] getConfiguredWebConferenceProviderInstances(int providerType, RequestParams reqParams);
		
		/// <summary> 
		/// Asynchronous version of getConfiguredWebConferenceProviderInstances.
		/// 
		/// </summary>
		/// <param name="providerType">The web conference provider type.
		/// </param>
		/// <param name="listener">The listener who receives callbacks from this method.</param>
		/// <param name="reqParams">RequestParams concerning the current request.
		/// Use RequestParams.Builder to create an instance</param>
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if application is not logged in yet.
		/// </exception>
		/// 
		/// <exception cref="IllegalArgumentException">
		/// if the provider type is invalid.
		/// </exception>
		/// 
		/// <exception cref="NullPointerException">
		/// if the listener is null.
		/// </exception>
		/// 
		void getConfiguredWebConferenceProviderInstances(int providerType, ConferenceCallbackListener listener, RequestParams reqParams);
		
		/// <summary> 
		/// Creates a conference.
		/// 
		/// </summary>
		/// <param name="creatorAttributes">The creator attributes.</param>
		/// <param name="attributes">The basic conference attributes.</param>
		/// <param name="voiceConf">The voice conference attributes.</param>
		/// <param name="webConf">The web conference attributes.</param>
		/// <param name="participants">An array of participants.</param>
		/// <returns>
		/// The conference created.
		/// </returns>
		/// 
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if application is not logged in yet.
		/// </exception>
		ConferenceRecord createConference(ConferenceCreatorAttributes creatorAttributes, ConferenceAttributes attributes,
										  VoiceConference voiceConf, WebConference webConf,
										  ConferenceParticipant[] participants);
		
		/// <summary> Creates a conference.
		/// 
		/// </summary>
		/// <param name="creatorAttributes">The creator attributes.</param>
		/// <param name="attributes">The basic conference attributes.</param>
		/// <param name="voiceConf">The voice conference attributes.</param>
		/// <param name="webConf">The web conference attributes.</param>
		/// <param name="participants">An array of participants.</param>
		/// <param name="reqParams">RequestParams concerning the current request.
		/// Use RequestParams.Builder to create an instance</param>
		/// <returns>
		/// the conference created.
		/// </returns>
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if application is not logged in yet.
		/// </exception>
		ConferenceRecord createConference(ConferenceCreatorAttributes creatorAttributes, ConferenceAttributes attributes,
										  VoiceConference voiceConf, WebConference webConf,
										  ConferenceParticipant[] participants, RequestParams reqParams);
		
		/// <summary> 
		/// Asynchronous version of createConference.
		/// 
		/// </summary>
		/// <param name="creatorAttributes">The creator attributes.</param>
		/// <param name="attributes">The basic conference attributes.</param>
		/// <param name="voiceConf">The voice conference attributes.</param>
		/// <param name="webConf">The web conference attributes.</param>
		/// <param name="participants">An array of participants.</param>
		/// <param name="listener">The listener who receives callbacks from this method.</param>
		/// <param name="reqParams">RequestParams concerning the current request.
		/// Use RequestParams.Builder to create an instance</param>
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if application is not logged in yet.
		/// </exception>
		void createConference(ConferenceCreatorAttributes creatorAttributes, ConferenceAttributes attributes, VoiceConference voiceConf,
							  WebConference webConf, ConferenceParticipant[] participants, ConferenceCallbackListener listener,
							  RequestParams reqParams);
		
		/// <summary> 
		/// Deletes the conference which was created through Conference Unit.
		/// 
		/// </summary>
		/// <param name="conferenceId">
		/// The unique identifier of the conference.
		/// </param>
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if application is not logged in yet.
		/// </exception>
		void deleteConference(string conferenceId);
		
		/// <summary> 
		/// Deletes the conference which was created through Conference Unit.
		/// 
		/// </summary>
		/// <param name="conferenceId">
		/// The unique identifier of the conference.
		/// </param>
		/// <param name="reqParams">RequestParams concerning the current request.
		/// Use RequestParams.Builder to create an instance</param>
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if application is not logged in yet.
		/// </exception>
		void deleteConference(string conferenceId, RequestParams reqParams);

		/// <summary> 
		/// Asynchronous version of deleteConference.
		/// 
		/// </summary>
		/// <param name="conferenceId">
		/// The unique identifier of the conference.
		/// </param>
		/// <param name="listener">The listener who receives callbacks from this method.</param>
		/// <param name="reqParams">RequestParams concerning the current request.
		/// Use RequestParams.Builder to create an instance</param>
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if application is not logged in yet.
		/// </exception>
		void deleteConference(string conferenceId, ConferenceCallbackListener listener, RequestParams reqParams);

		/// <summary> 
		/// saveConferences.
		/// 
		/// </summary>
		/// <param name="creatorAttributes">.</param>
		/// <param name="conferenceRecord">.</param>
		/// <returns>
		/// Conference record.
		/// </returns>
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if application is not logged in yet.
		/// </exception>
		ConferenceRecord saveConference(ConferenceCreatorAttributes creatorAttributes, ConferenceRecord conferenceRecord);

		/// <summary> 
		/// saveConference conferences.
		/// 
		/// </summary>
		/// <param name="creatorAttributes">.</param>
		/// <param name="conferenceRecord">.</param>
		/// <param name="reqParams">RequestParams concerning the current request.
		/// Use RequestParams.Builder to create an instance</param>
		/// <returns>
		/// Conference record
		/// </returns>
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if application is not logged in yet.
		/// </exception>
		ConferenceRecord saveConference(ConferenceCreatorAttributes creatorAttributes, ConferenceRecord conferenceRecord, RequestParams reqParams);

		/// <summary>
		/// saveConference conference async.
		/// </summary>
		/// <param name="creatorAttributes">Conference creator attributes.</param>
		/// <param name="conferenceRecord">Selected conference.</param>
		/// <param name="listener">The listener who receives callbacks from this method.</param>
		/// <param name="reqParams">RequestParams concerning the current request.
		/// Use RequestParams.Builder to create an instance</param>
		void saveConference(ConferenceCreatorAttributes creatorAttributes, ConferenceRecord conferenceRecord, 
							ConferenceCallbackListener listener, RequestParams reqParams);

		/// <summary> 
		/// Starts the conference.
		/// 
		/// </summary>
		/// <param name="conferenceId">
		/// The unique identifier of the conference.
		/// </param>
		/// 
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if application is not logged in yet.
		/// </exception>
		void startConference(string conferenceId);
		
		/// <summary> 
		/// Starts the conference.
		/// 
		/// </summary>
		/// <param name="conferenceId">
		/// The unique identifier of the conference.
		/// </param>
		/// <param name="reqParams">RequestParams concerning the current request.
		/// Use RequestParams.Builder to create an instance
		/// </param>
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if application is not logged in yet.
		/// </exception>
		void startConference(string conferenceId, RequestParams reqParams);
		
		/// <summary> 
		/// Asynchronous version of startConference.
		/// 
		/// </summary>
		/// <param name="conferenceId">
		/// The unique identifier of the conference.
		/// </param>
		/// <param name="listener">The listener who receives callbacks from this method.</param>
		/// <param name="reqParams">RequestParams concerning the current request.
		/// Use RequestParams.Builder to create an instance
		/// </param>
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if application is not logged in yet.
		/// </exception>
		/// <exception cref="NullPointerException">
		/// if the listener is null.
		/// </exception>
		void startConference(string conferenceId, ConferenceCallbackListener listener, RequestParams reqParams);

		/// <summary>
		/// This starts an existing conference by id and restricts it to the voice part, the web
		/// part, or both, as ConferenceType selects.
		/// </summary>
		void startConference2(string conferenceId, ConferenceType type);

		/// <summary>
		/// This behaves like the overload above but carries RequestParams, which are built with
		/// RequestParams.Builder.
		/// </summary>
		void startConference2(string conferenceId, ConferenceType type, RequestParams reqParams);

		/// <summary>
		/// This is the asynchronous form. Its result arrives in
		/// ConferenceCallbackListener.onStartConference2, not in onStartConference.
		/// </summary>
		void startConference2(string conferenceId, ConferenceType type, 
							  ConferenceCallbackListener listener, RequestParams reqParams);

		/// <summary>
		/// Stops the conference.
		/// </summary>
		/// <param name="conferenceId">The conference id.</param>
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException">if application is not logged in yet.</exception>
		void stopConference(string conferenceId);

		/// <summary> 
		/// Stops the conference.
		/// 
		/// </summary>
		/// <param name="conferenceId">
		/// The unique identifier of the conference.
		/// </param>
		/// <param name="reqParams">RequestParams concerning the current request.
		/// Use RequestParams.Builder to create an instance
		/// </param>
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if application is not logged in yet.
		/// </exception>
		void stopConference(string conferenceId, RequestParams reqParams);
		
		/// <summary> 
		/// Asynchronous version of stopconference.
		/// 
		/// </summary>
		/// <param name="conferenceId">
		/// The unique identifier of the conference.
		/// </param>
		/// <param name="listener">The listener who receives callbacks from this method.</param>
		/// <param name="reqParams">RequestParams concerning the current request.
		/// Use RequestParams.Builder to create an instance
		/// </param>
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if application is not logged in yet.
		/// </exception>
		/// <exception cref="NullPointerException">
		/// if the listener is null.
		/// </exception>
		void stopConference(string conferenceId, ConferenceCallbackListener listener, RequestParams reqParams);
		
		/// <summary> 
		/// Gets the conferences for the given conference id.
		/// 
		/// </summary>
		/// <param name="conferenceId">
		/// The unique identifier of the conference.
		/// </param>
		/// <returns>
		/// The conference.
		/// </returns>
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if application is not logged in yet.
		/// </exception>
		ConferenceRecord getConference(string conferenceId);
		
		/// <summary> 
		/// Gets the conferences for the given conference id.
		/// 
		/// </summary>
		/// <param name="conferenceId">
		/// The unique identifier of the conference.
		/// </param>
		/// <param name="reqParams">RequestParams concerning the current request.
		/// Use RequestParams.Builder to create an instance
		/// </param>
		/// <returns>
		/// The conference.
		/// </returns>
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if application is not logged in yet.
		/// </exception>
		ConferenceRecord getConference(string conferenceId, RequestParams reqParams);
		
		/// <summary> 
		/// Asynchronous version of getConference.
		/// 
		/// </summary>
		/// <param name="conferenceId">
		/// The unique identifier of the conference.
		/// </param>
		/// <param name="listener">The listener who receives callbacks from this method.</param>
		/// <param name="reqParams">RequestParams concerning the current request.
		/// Use RequestParams.Builder to create an instance
		/// </param>
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if application is not logged in yet.
		/// </exception>
		/// <exception cref="NullPointerException">
		/// if the listener is null.
		/// </exception>
		void getConference(string conferenceId, ConferenceCallbackListener listener, RequestParams reqParams);
		
		/// <summary> 
		/// Return all the conferences the conference mgr has created.
		/// 
		/// </summary>
		/// <returns>
		/// An array of conferences.
		/// </returns>
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if application is not logged in yet.
		/// </exception>
		ConferenceRecord[] getConferences();
		
		/// <summary> 
		/// Return all the conferences the conference mgr has created.
		/// 
		/// </summary>
		/// <param name="reqParams">RequestParams concerning the current request.
		/// Use RequestParams.Builder to create an instance
		/// </param>
		/// <returns>
		/// An array of conferences.
		/// </returns>
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if application is not logged in yet.
		/// </exception>
		ConferenceRecord[] getConferences(RequestParams reqParams);
		
		/// <summary> 
		/// Asynchronous getConferences.
		/// 
		/// </summary>
		/// <param name="listener">The listener who receives callbacks from this method.</param>
		/// <param name="reqParams">RequestParams concerning the current request.
		/// Use RequestParams.Builder to create an instance
		/// </param>
		/// <exception cref="P:Siemens.NorsaRio.Sdk.Osc.Common.Exception.RuntimeException"> if application is not logged in yet.
		/// </exception>
		/// <exception cref="NullPointerException">
		/// if the listener is null.
		/// </exception>
		void getConferences(ConferenceCallbackListener listener, RequestParams reqParams);
		
		/// <summary> 
		/// Add a function that is called when a conference event is received.
		/// 
		/// </summary>
		/// <param name="listener">The listener who receives callbacks from this method.
		/// </param>
		void addConferenceEventListener(ConferenceEventListener listener);
		
		/// <summary> 
		/// Remove a function that is called when a conference event is received.
		/// 
		/// </summary>
		/// <param name="listener">The listener who receives callbacks from this method.
		/// </param>
		void removeConferenceEventListener(ConferenceEventListener listener);
	}
}
