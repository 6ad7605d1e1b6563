using System.Net;
using Siemens.Symphonia.Services.SpnegoWebService;

namespace Siemens.Symphonia.Services
{
	/// <summary>
	/// Part of the generated code for the symphonia web service.
	/// This part is manually edited to mix our custom code with the generated code
	/// </summary>
	internal class SpnegoIaeAuthorizedService : SpnegoIae_Service
  {
      private string m_KerberosTicket;


    /// <summary>
    /// Adds the logon headers only while a ticket is held, then sets the ticket to the empty
    /// string.
    /// </summary>
    protected override WebRequest GetWebRequest(System.Uri uri)
    {
      WebRequest request = base.GetWebRequest(uri);
      // Null or the empty string left by the reset skips the headers, so later requests carry
      // no ticket.
      if (!string.IsNullOrEmpty(KerberosTicket))
      {
        request.Headers.Add("SOAPAction", "LogonRequest");
        request.Headers.Add("Authorization", KerberosTicket);
        KerberosTicket = "";
      }
      return request;
    }

      /// <remarks/>
      public string KerberosTicket
      {
          set { this.m_KerberosTicket = value; }
          get { return this.m_KerberosTicket; }
      }
  }
}
