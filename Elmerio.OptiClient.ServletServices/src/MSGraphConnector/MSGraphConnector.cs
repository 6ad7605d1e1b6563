using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Identity.Client;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Elmerio.OptiClient.ServletServices.Forms;

namespace Elmerio.OptiClient.ServletServices.MSGraphConnector
{
  /// <summary>
  /// Asks Microsoft Graph, as the user signed in through MSAL (application id from the setting
  /// "MSGraphClientId"), for the out-of-office notes of addresses and for the user's own contacts;
  /// the answers go to the view manager. Without the setting nothing is asked.
  /// </summary>
  public class MSGraphConnector
  {
    private const string GraphUrl = "https://graph.microsoft.com/v1.0/";
    private static readonly string[] Scopes = { "User.Read", "Contacts.Read" };
    private IPublicClientApplication _application;

    internal void GetOoOAsync(string email)
    {
      Task.Run(async () =>
      {
        string body = "{\"EmailAddresses\":[" + JsonConvert.ToString(email) + "],\"MailTipsOptions\":\"automaticReplies\"}";
        ResponseResult result = await SendAsync(HttpMethod.Post, "me/getMailTips", body);
        if (result == null || result.StatusCode != HttpStatusCode.OK)
          return;
        OutOfOffice outOfOffice = JsonConvert.DeserializeObject<OutOfOffice>(result.Content);
        Value value = outOfOffice.ValueList == null ? null : outOfOffice.ValueList.FirstOrDefault();
        string message = value != null && value.AutomaticReplies != null ? value.AutomaticReplies.Message : null;
        ViewManager viewManager = GetViewManager();
        if (viewManager != null)
          viewManager.SendOutOfOfficeMessage(email, !string.IsNullOrEmpty(message), message);
      });
    }

    internal void RequestMyContacts(string searchValue)
    {
      Task.Run(async () =>
      {
        ResponseResult result = await SendAsync(HttpMethod.Get, "me/contacts?$search=" + Uri.EscapeDataString("\"" + searchValue + "\""), null);
        if (result == null || result.StatusCode != HttpStatusCode.OK)
          return;
        List<string> contacts = JObject.Parse(result.Content)["value"]
            .SelectMany(contact => contact["emailAddresses"] ?? new JArray())
            .Select(address => (string)address["address"]).Where(address => !string.IsNullOrEmpty(address)).ToList();
        ViewManager viewManager = GetViewManager();
        if (viewManager != null)
          viewManager.SendMyContactsFound(contacts, searchValue);
      });
    }

    private static ViewManager GetViewManager()
    {
      return Siemens.Platform.PluginModel.GetInstance().ServiceManager.GetService(typeof(ViewManager)) as ViewManager;
    }

    private async Task<ResponseResult> SendAsync(HttpMethod method, string path, string content)
    {
      ResponseResult response = new ResponseResult();
      DateTime start = DateTime.Now;
      try
      {
        string token = await GetTokenAsync();
        if (token == null)
          return null;
        using (HttpClient client = new HttpClient())
        using (HttpRequestMessage request = new HttpRequestMessage(method, GraphUrl + path))
        {
          request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", token);
          if (content != null)
            request.Content = new StringContent(content, Encoding.UTF8, "application/json");
          HttpResponseMessage reply = await client.SendAsync(request);
          response.StatusCode = reply.StatusCode;
          response.Headers = reply.Headers;
          response.Content = await reply.Content.ReadAsStringAsync();
        }
      }
      catch (Exception ex)
      {
        response.Exception = ex;
        if (Siemens.Diagnostics.Trace.Active)
          Siemens.Diagnostics.Trace.WriteLine("MSGraphConnector " + path + ": " + ex.Message, "MSGRA");
      }
      response.Latency = (long)(DateTime.Now - start).TotalMilliseconds;
      return response;
    }

    /// <summary>
    /// The user's token from the cache, else from an interactive sign-in; null without an application id.
    /// </summary>
    private async Task<string> GetTokenAsync()
    {
      if (_application == null)
      {
        string clientId = Siemens.OptiClient.Runtime.Registry.ReadString("MSGraphClientId", string.Empty);
        if (string.IsNullOrEmpty(clientId))
          return null;
        _application = PublicClientApplicationBuilder.Create(clientId).WithRedirectUri("http://localhost").Build();
        TokenCacheHelper.EnableSerialization(_application.UserTokenCache);
      }
      IAccount account = (await _application.GetAccountsAsync()).FirstOrDefault();
      AuthenticationResult result;
      try
      {
        result = await _application.AcquireTokenSilent(Scopes, account).ExecuteAsync();
      }
      catch (MsalUiRequiredException)
      {
        result = await _application.AcquireTokenInteractive(Scopes).ExecuteAsync();
      }
      return result.AccessToken;
    }
  }
}
