using System;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using Siemens.Runtime;
using Uri = Siemens.Runtime.Uri;

namespace Siemens.Symphonia.Services.AddressTranslatorService
{
	public class UrlResultArgs : ServiceResultArgs
	{
		#region members
		/// <summary>
		/// Stays null for the exception and problem constructors.
		/// </summary>
		private Uri m_uri;
		#endregion

		#region  constructors
		/// <summary>
		/// Creates a new instance of UrlResultArgs for an exception.
		/// The Result proeprty is in this case set to false.
		/// </summary>
		public UrlResultArgs(System.Exception ex)		: base(ex)
		{
		}
		/// <summary>
		/// Creates a new instance of UrlResultArgs for a result uri.
		/// The Result proeprty is in this case set to true.
		/// </summary>
		public UrlResultArgs(Uri uri)		: base(true)
		{
			this.m_uri = uri;
		}
		/// <summary>
		/// Creates a new instance of UrlResultArgs for no results because of negligible problems. The result property is true.
		/// </summary>
		/// <param name="sProblemText">Problem text, may not be null.</param>
		/// <param name="sSolutionText">Proposed solution, maybe null.</param>
		public UrlResultArgs(string sProblemText, string sSolutionText)		: base(sProblemText, sSolutionText)
		{
		}
		#endregion
		#region public instance access methods
		/// <summary>
		/// Only useful if this instance represents a service result, e.g. if Result is true.
		/// </summary>
		public Uri Uri
		{
			get
			{
				return m_uri;
			}
		}
		/// <summary>
		/// Switches this instance to a success result carrying the given address, so the same event
		/// args can be reused after a lookup completes.
		/// </summary>
		internal void ChangeTo(Uri uri)
		{
			m_uri = uri;
			base.ChangeTo(true);
		}
		#endregion

		#region overridden methods
		public override string ToString()
		{
			// The cast to object forces a reference comparison, so any == overload on Uri is
			// bypassed; with no address the base text form is used instead.
			if((object)m_uri == null) return base.ToString();
			return Uri.FullUri;
		}
		#endregion
	}
}
