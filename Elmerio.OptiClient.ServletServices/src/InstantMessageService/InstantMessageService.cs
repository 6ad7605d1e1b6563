/*
 * Exposes the servlet connector's instant-messaging connector as an IInstantMessageService. Each
 * operation reads the connector through a property, forwards its arguments and traces entry and
 * exit. If no connector is available, it only traces and returns null or nothing. Exceptions are
 * traced and swallowed, except in the attachment transfer and URL methods, which rethrow
 * IxdefenServletConnectorException. InstantMessaging and HttpProgress events from the connector
 * service are re-raised with this service as sender, while NotificationEvent is raised only by
 * SendNotification. If the constructor gets a null connector service, no events are subscribed and
 * every connector call is a traced no-op.
 */
using Siemens.OptiClient.Plugins.Providers;
using Siemens.Symphonia.Services.InstantMessageService;
using System;
using Elmerio.OptiClient.ServletServices.ServletConnector;
using SC = ServletConnector.net.pridalor.clientapi.ServletConnector;
using Elmerio.OptiClient.ServletServices.Provider;
using Sp = Siemens.OptiClient.Plugins.Services;
using ServletConnector.net.pridalor.clientapi.ServletConnector.DTOs;
using ServletConnector.Exceptions;
using ServletConnector.net.pridalor.clientapi.ServletConnector.proto;

namespace Elmerio.OptiClient.ServletServices.InstantMessageService
{
  public class InstantMessageService : Sp.Service, IInstantMessageService
  {
    /// <summary>
    /// Every trace call is guarded by Trace.Active, so when tracing is off, swallowed exceptions
    /// and missing-connector cases leave no record at all.
    /// </summary>
    Trace Trace = new Trace("USIMS");
    /// <summary>
    /// Assigned once in the constructor and only read afterwards.
    /// </summary>
    private ServletConnectorService _servletConnectorService = null;

    /// <summary>
    /// Evaluated on every access instead of being cached, so each call uses whatever the service
    /// returns at that moment. It yields null when the service itself is null.
    /// </summary>
    private SC.IInstantMessagingConnector InstantMessagingConnector
    {
      get { return _servletConnectorService != null ? _servletConnectorService.InstantMessagingConnector : null; }
    }

    /// <summary>
    /// The same string is passed as both base names. Handlers are attached only when the service is
    /// non-null, which is why a null service also means no re-raised events.
    /// </summary>
    public InstantMessageService(Siemens.OptiClient.Plugins.Providers.Provider provider, ServletConnectorService servletConnectorService) : base(provider, "InstantMessageService", "InstantMessageService")
    {
      if (Trace.Active) Trace.TW("InstantMessageService constructing");
      _servletConnectorService = servletConnectorService;
      if (servletConnectorService != null)
      {
        servletConnectorService.InstantMessaging += ServletConnectorService_InstantMessaging;
        servletConnectorService.HttpProgress += ServletConnectorService_HttpPtogress;
      }
    }

    /// <summary>
    /// Carries the connector's SC.InstantMessagingEventArgs unchanged, so subscribers must cast the
    /// EventArgs to read it.
    /// </summary>
    public event EventHandler InstantMessaging;

    /// <summary>
    /// Raised only by SendNotification, with IMNotificationEventArgs as the payload.
    /// </summary>
    public event EventHandler NotificationEvent;

    /// <summary>
    /// Re-raises SC.HttpProgressEventArgs unchanged, as with InstantMessaging.
    /// </summary>
    public event EventHandler HttpProgress;

    protected virtual void OnNotificationEvent(IMNotificationEventArgs e)
    {
      if (NotificationEvent != null)
      {
        NotificationEvent(this, e);
      }
    }


    /// <summary>
    /// Forwards the same event-args object and only swaps the sender for this service.
    /// </summary>
    private void ServletConnectorService_InstantMessaging(object sender, SC.InstantMessagingEventArgs e)
    {
      if (InstantMessaging != null) { InstantMessaging(this, e); }
    }

    /// <summary>
    /// Event handler for HttpProgress, attached in the constructor.
    /// </summary>
    private void ServletConnectorService_HttpPtogress(object sender, SC.HttpProgressEventArgs e)
    {
      if (HttpProgress != null) { HttpProgress(this, e); }
    }
   
    /// <summary>
    /// Returns nothing and swallows all errors, so the caller cannot tell whether participants were
    /// added.
    /// </summary>
    public void AddParticipants(string[] participants, string chatId, string chatName = null)
    {
      if (Trace.Active) Trace.TWE("AddParticipants", "ChatId: {0}", chatId);
      try
      {
        {
          // The property is read once for the check and again for the call; each method in this
          // class follows the same pattern.
          if (InstantMessagingConnector != null)
          {
            InstantMessagingConnector.AddParticipants(participants, chatId, chatName);
          }
          else
          {
            if (Trace.Active) Trace.TW("AddParticipants: InstantMessagingConnector IS NULL.");
          }
        }
      }
      catch (global::ServletConnector.Exceptions.IxdefenServletConnectorException xSC) { if (Trace.Active) Trace.DoException(xSC); }
      catch (Exception x) { if (Trace.Active) Trace.DoException(x); }
      finally { if (Trace.Active) Trace.TWL("AddParticipants"); }
    }

    /// <summary>
    /// Returns the connector's chat result. Otherwise it returns null, for a missing connector or
    /// any caught exception. A CreatedException, traced as a chat created without its location,
    /// also yields null, so callers cannot tell it apart from a failure. Catch clauses are tried in
    /// order, so the specific exceptions come before the general Exception clause.
    /// </summary>
    public string CreateChat(PresenceDto creator, string[] participants, string chatName = null)
    {
      if (Trace.Active) Trace.TWE("CreateChat");
      try
      {
        {
          if (InstantMessagingConnector != null)
          {
            return InstantMessagingConnector.CreateChat(creator, participants, chatName);
          }
          else
          {
            if (Trace.Active) Trace.TW("CreateChat: InstantMessagingConnector IS NULL.");
          }
        }
      }
      catch (global::ServletConnector.Exceptions.CreatedException) { if (Trace.Active) Trace.TW("CreateChat: Chat was created but it's location is missing"); }
      catch (global::ServletConnector.Exceptions.IxdefenServletConnectorException xSC) { if (Trace.Active) Trace.DoException(xSC); }
      catch (Exception x) { if (Trace.Active) Trace.DoException(x); }
      finally { if (Trace.Active) Trace.TWL("CreateChat"); }
      // Reached after the missing-connector branch or after any caught exception.
      return null;
    }

    /// <summary>
    /// Paging values pass straight through, with defaults of first page 0 and page size 20. A
    /// NoContentException, like every other failure, ends in a null result.
    /// </summary>
    public ChatHistoryContents GetChatHistoryContents(string participantId, string groupChatId, bool reverseSort = false, long nextPageIndex = 0, int pageSize = 20)
    {
      if (Trace.Active) Trace.TWE("GetChatHistoryContents");
      try
      {
        {
          if (InstantMessagingConnector != null)
          {
            return InstantMessagingConnector.GetChatHistoryContents(participantId, groupChatId, reverseSort, nextPageIndex, pageSize);
          }
          else
          {
            if (Trace.Active) Trace.TW("GetChatHistoryContents: InstantMessagingConnector IS NULL.");
          }
        }
      }
      catch (global::ServletConnector.Exceptions.NoContentException) { if (Trace.Active) Trace.TW("GetChatHistoryContents: No content for participation: " + participantId); }
      catch (global::ServletConnector.Exceptions.IxdefenServletConnectorException xSC) { if (Trace.Active) Trace.DoException(xSC); }
      catch (Exception x) { if (Trace.Active) Trace.DoException(x); }
      finally { if (Trace.Active) Trace.TWL("GetChatHistoryContents"); }
      return null;
    }

    /// <summary>
    /// Paging arguments come first here and the filters last, the reverse of
    /// GetChatHistoryContents. Named arguments keep calls from mixing them up.
    /// </summary>
    public ChatHistoryList GetChatHistoryList(long nextPageIndex = 0, int pageSize = 20, bool reverseSort = false, string participantId = null, string groupChatId = null)
    {
      if (Trace.Active) Trace.TWE("GetChatHistoryList");
      try
      {
        {
          if (InstantMessagingConnector != null)
          {
            return InstantMessagingConnector.GetChatHistoryList(nextPageIndex, pageSize, reverseSort, participantId, groupChatId);
          }
          else
          {
            if (Trace.Active) Trace.TW("GetChatHistoryList: InstantMessagingConnector IS NULL.");
          }
        }
      }
      catch (global::ServletConnector.Exceptions.NoContentException) { if (Trace.Active) Trace.TW("GetChatHistoryList: No content"); }
      catch (global::ServletConnector.Exceptions.IxdefenServletConnectorException xSC) { if (Trace.Active) Trace.DoException(xSC); }
      catch (Exception x) { if (Trace.Active) Trace.DoException(x); }
      finally { if (Trace.Active) Trace.TWL("GetChatHistoryList"); }
      // Null covers no content, a missing connector and errors alike.
      return null;
    }

    /// <summary>
    /// The status type is the one nested in IndicateTyping from the proto namespace.
    /// </summary>
    public void IndicateTyping(IndicateTyping.Status status, string chatId)
    {
      if (Trace.Active) Trace.TWE("IndicateTyping", "ChatId: {0}", chatId);
      try
      {
        {
          if (InstantMessagingConnector != null)
          {
            InstantMessagingConnector.IndicateTyping(status, chatId);
          }
          else
          {
            if (Trace.Active) Trace.TW("IndicateTyping: InstantMessagingConnector IS NULL.");
          }
        }
      }
      catch (global::ServletConnector.Exceptions.IxdefenServletConnectorException xSC) { if (Trace.Active) Trace.DoException(xSC); }
      catch (Exception x) { if (Trace.Active) Trace.DoException(x); }
      finally { if (Trace.Active) Trace.TWL("IndicateTyping"); }
    }

    /// <summary>
    /// Takes no chat id; the connector decides which chats count as open.
    /// </summary>
    public void LeaveAllOpenChats()
    {
      if (Trace.Active) Trace.TWE("LeaveAllOpenChats");
      try
      {
        {
          if (InstantMessagingConnector != null)
          {
            InstantMessagingConnector.LeaveAllOpenChats();
          }
          else
          {
            if (Trace.Active) Trace.TW("LeaveAllOpenChats: InstantMessagingConnector IS NULL.");
          }
        }
      }
      catch (global::ServletConnector.Exceptions.IxdefenServletConnectorException xSC) { if (Trace.Active) Trace.DoException(xSC); }
      catch (Exception x) { if (Trace.Active) Trace.DoException(x); }
      finally { if (Trace.Active) Trace.TWL("LeaveAllOpenChats"); }
    }

    /// <summary>
    /// Errors are swallowed, so a chat that was not left looks the same to the caller as one that
    /// was.
    /// </summary>
    public void LeaveChat(string chatId)
    {
      if (Trace.Active) Trace.TWE("LeaveChat", "ChatId: {0}", chatId);
      try
      {
        {
          if (InstantMessagingConnector != null)
          {
            InstantMessagingConnector.LeaveChat(chatId);
          }
          else
          {
            if (Trace.Active) Trace.TW("LeaveChat: InstantMessagingConnector IS NULL.");
          }
        }
      }
      catch (global::ServletConnector.Exceptions.IxdefenServletConnectorException xSC) { if (Trace.Active) Trace.DoException(xSC); }
      catch (Exception x) { if (Trace.Active) Trace.DoException(x); }
      finally { if (Trace.Active) Trace.TWL("LeaveChat"); }
    }
    /// <summary>
    /// The connector receives the message id first and the chat id second, unlike this method's own
    /// parameter order.
    /// </summary>
    public void DeleteMessage(string chatId, string messageId)
    {
      if (Trace.Active) Trace.TWE("DeleteMessage", "ChatId: {0}, messageId: {1}", chatId, messageId);
      try
      {
        {
          if (InstantMessagingConnector != null)
          {
            InstantMessagingConnector.DeleteMessage(messageId,chatId);
          }
          else
          {
            if (Trace.Active) Trace.TW("DeleteMessage: InstantMessagingConnector IS NULL.");
          }
        }
      }
      catch (global::ServletConnector.Exceptions.IxdefenServletConnectorException xSC) { if (Trace.Active) Trace.DoException(xSC); }
      catch (Exception x) { if (Trace.Active) Trace.DoException(x); }
      finally { if (Trace.Active) Trace.TWL("DeleteMessage"); }
    }
    
    /// <summary>
    /// A separate connector call from LeaveChat; this wrapper adds no logic of its own beyond
    /// forwarding.
    /// </summary>
    public void LeaveChatPermanently(string chatId)
    {
      if (Trace.Active) Trace.TWE("LeaveChatPermanently", "ChatId: {0}", chatId);
      try
      {
        {
          if (InstantMessagingConnector != null)
          {
            InstantMessagingConnector.LeaveChatPermanently(chatId);
          }
          else
          {
            if (Trace.Active) Trace.TW("LeaveChatPermanently: InstantMessagingConnector IS NULL.");
          }
        }
      }
      catch (global::ServletConnector.Exceptions.IxdefenServletConnectorException xSC) { if (Trace.Active) Trace.DoException(xSC); }
      catch (Exception x) { if (Trace.Active) Trace.DoException(x); }
      finally { if (Trace.Active) Trace.TWL("LeaveChatPermanently"); }
    }

    /// <summary>
    /// Login failures are traced, not reported, so callers get no signal that login did not happen.
    /// </summary>
    public void Login()
    {
      if (Trace.Active) Trace.TWE("Login");
      try
      {
        {
          if (InstantMessagingConnector != null)
          {
            InstantMessagingConnector.Login();
          }
          else
          {
            if (Trace.Active) Trace.TW("Login: InstantMessagingConnector IS NULL.");
          }
        }
      }
      catch (global::ServletConnector.Exceptions.IxdefenServletConnectorException xSC) { if (Trace.Active) Trace.DoException(xSC); }
      catch (Exception x) { if (Trace.Active) Trace.DoException(x); }
      finally { if (Trace.Active) Trace.TWL("Login"); }
    }

    /// <summary>
    /// Same policy as Login: any exception ends here after tracing.
    /// </summary>
    public void Logoff()
    {
      if (Trace.Active) Trace.TWE("Logoff");
      try
      {
        {
          if (InstantMessagingConnector != null)
          {
            InstantMessagingConnector.Logoff();
          }
          else
          {
            if (Trace.Active) Trace.TW("Logoff: InstantMessagingConnector IS NULL.");
          }
        }
      }
      catch (global::ServletConnector.Exceptions.IxdefenServletConnectorException xSC) { if (Trace.Active) Trace.DoException(xSC); }
      catch (Exception x) { if (Trace.Active) Trace.DoException(x); }
      finally { if (Trace.Active) Trace.TWL("Logoff"); }
    }

    /// <summary>
    /// Takes the existing chat id in addition to the CreateChat arguments and returns nothing.
    /// </summary>
    public void RecreateChat(PresenceDto creator, string[] participants, string chatId, string chatName = null)
    {
      if (Trace.Active) Trace.TWE("RecreateChat", "ChatId: {0}", chatId);
      try
      {
        {
          if (InstantMessagingConnector != null)
          {
            InstantMessagingConnector.RecreateChat(creator, participants, chatId, chatName);
          }
          else
          {
            if (Trace.Active) Trace.TW("RecreateChat: InstantMessagingConnector IS NULL.");
          }
        }
      }
      catch (global::ServletConnector.Exceptions.IxdefenServletConnectorException xSC) { if (Trace.Active) Trace.DoException(xSC); }
      catch (Exception x) { if (Trace.Active) Trace.DoException(x); }
      finally { if (Trace.Active) Trace.TWL("RecreateChat"); }
    }

    /// <summary>
    /// The caller supplies the message id, which is forwarded as is along with the text and chat
    /// id.
    /// </summary>
    public void SendMessage(string messageId, string message, string chatId)
    {
      if (Trace.Active) Trace.TWE("SendMessage", "ChatId: {0}", chatId);
      try
      {
        {
          if (InstantMessagingConnector != null)
          {
            InstantMessagingConnector.SendMessage(messageId, message, chatId);
          }
          else
          {
            if (Trace.Active) Trace.TW("SendMessage: InstantMessagingConnector IS NULL.");
          }
        }
      }
      catch (global::ServletConnector.Exceptions.IxdefenServletConnectorException xSC) { if (Trace.Active) Trace.DoException(xSC); }
      catch (Exception x) { if (Trace.Active) Trace.DoException(x); }
      finally { if (Trace.Active) Trace.TWL("SendMessage"); }
    }

    /// <summary>
    /// Never uses the connector, so it works even when no connector exists. It raises
    /// NotificationEvent synchronously on the caller's thread, with every argument packed into one
    /// event-args object. The trace line includes the message text.
    /// </summary>
    public void SendNotification(string imAddress, string chatId, string name, bool isGroup, string message, DateTime time, bool isHistoty)
    {
      if (Trace.Active) Trace.TWE("SendNotification im:" + imAddress + " ,chatid: " + chatId + " , isgroup: " + isGroup.ToString() + " ,message:" + message + ", isHistory:" + isHistoty.ToString());

      IMNotificationEventArgs eventArgs = new IMNotificationEventArgs(imAddress, chatId, name, isGroup, message, time, isHistoty);
      OnNotificationEvent(eventArgs);
    }
    /// <summary>
    /// Group chat id comes before participant id here, the reverse of the attachment and history
    /// methods.
    /// </summary>
    public void ResetUnreadMsgCounter(string groupChatId, string participantId)
    {
      if (Trace.Active) Trace.TWE("ResetUnreadMsgCounter");
      try
      {
        {
          if (InstantMessagingConnector != null)
          {
            InstantMessagingConnector.ResetUnreadMsgCounter(groupChatId, participantId);
          }
          else
          {
            if (Trace.Active) Trace.TW("ResetUnreadMsgCounter: InstantMessagingConnector IS NULL.");
          }
        }
      }
      catch (global::ServletConnector.Exceptions.IxdefenServletConnectorException xSC) { if (Trace.Active) Trace.DoException(xSC); }
      catch (Exception x) { if (Trace.Active) Trace.DoException(x); }
      finally { if (Trace.Active) Trace.TWL("ResetUnreadMsgCounter"); }
    }
    /// <summary>
    /// Servlet connector exceptions are rethrown after tracing, so callers can react to upload-URL
    /// failures. Other exceptions and a missing connector return null. The finally trace still runs
    /// on rethrow.
    /// </summary>
    public string GetChatAttachmentUrl(string participantId, string groupChatId, string fileName, int fileSize, string contentType, string message)
    {
      if (Trace.Active) Trace.TWE("GetChatAttachmentUrl");
      try
      {
        {
          if (InstantMessagingConnector != null)
          {
            return InstantMessagingConnector.GetChatAttachmentUrl(participantId, groupChatId, fileName, fileSize, contentType, message);
          }
          else
          {
            if (Trace.Active) Trace.TW("GetChatAttachmentUrl: InstantMessagingConnector IS NULL.");
          }
        }
      }
      catch (global::ServletConnector.Exceptions.IxdefenServletConnectorException xSC) { if (Trace.Active) Trace.DoException(xSC); throw; }
      catch (Exception x) { if (Trace.Active) Trace.DoException(x) ; }
      finally
      {
        if (Trace.Active) Trace.TWL("GetChatAttachmentUrl");
      }
      return null;
    }

    /// <summary>
    /// Same rethrow policy as GetChatAttachmentUrl. With no connector, the data is silently not
    /// sent.
    /// </summary>
    public void UploadChatAttachment(string chatId, string url, byte[] fileData)
    {
      if (Trace.Active) Trace.TWE("UploadChatAttachment");
      try
      {
        {
          if (InstantMessagingConnector != null)
          {
            InstantMessagingConnector.UploadChatAttachment(chatId, url, fileData);
          }
          else
          {
            if (Trace.Active) Trace.TW("UploadChatAttachment: InstantMessagingConnector IS NULL.");
          }
        }
      }
      catch (global::ServletConnector.Exceptions.IxdefenServletConnectorException xSC) { if (Trace.Active) Trace.DoException(xSC); throw; }
      catch (Exception x) { if (Trace.Active) Trace.DoException(x) ; }
      finally { if (Trace.Active) Trace.TWL("UploadChatAttachment"); }
    }

    /// <summary>
    /// Returns the connector's CancellationTokenSource so the caller can cancel the transfer. Null
    /// comes back for a missing connector or a non-connector exception, so callers must check for
    /// null before calling Cancel.
    /// </summary>
    public System.Threading.CancellationTokenSource UploadChatAttachmentAsync(string chatId, string url, byte[] fileData)
    {
      if (Trace.Active) Trace.TWE("UploadChatAttachmentAsync");
      try
      {
        {
          if (InstantMessagingConnector != null)
          {
            return InstantMessagingConnector.UploadChatAttachmentAsync(chatId, url, fileData);
          }
          else
          {
            if (Trace.Active) Trace.TW("UploadChatAttachmentAsync: InstantMessagingConnector IS NULL.");
          }
        }
      }
      catch (global::ServletConnector.Exceptions.IxdefenServletConnectorException xSC) { if (Trace.Active) Trace.DoException(xSC); throw; }
      catch (Exception x) { if (Trace.Active) Trace.DoException(x) ; }
      finally { if (Trace.Active) Trace.TWL("UploadChatAttachmentAsync"); }
      return null;
    }
    
    /// <summary>
    /// Returns the downloaded bytes, or null when there is no connector or a non-connector
    /// exception occurs. Connector exceptions propagate to the caller.
    /// </summary>
    public byte[] DownloadChatAttachment(string url)
    {
      if (Trace.Active) Trace.TWE("DownloadChatAttachment");
      try
      {
        {
          if (InstantMessagingConnector != null)
          {
            return InstantMessagingConnector.DownloadChatAttachment(url);
          }
          else
          {
            if (Trace.Active) Trace.TW("DownloadChatAttachment: InstantMessagingConnector IS NULL.");
          }
        }
      }
      catch (global::ServletConnector.Exceptions.IxdefenServletConnectorException xSC) { if (Trace.Active) Trace.DoException(xSC); throw; }
      catch (Exception x) { if (Trace.Active) Trace.DoException(x) ; }
      finally { if (Trace.Active) Trace.TWL("DownloadChatAttachment"); }
      return null;
    }

    
    /// <summary>
    /// Mirrors UploadChatAttachmentAsync: the token source comes back, or null, and connector
    /// exceptions are rethrown.
    /// </summary>
    public System.Threading.CancellationTokenSource DownloadChatAttachmentAsync(string url)
    {
      if (Trace.Active) Trace.TWE("DownloadChatAttachmentAsync");
      try
      {
        {
          if (InstantMessagingConnector != null)
          {
            return InstantMessagingConnector.DownloadChatAttachmentAsync(url);
          }
          else
          {
            if (Trace.Active) Trace.TW("DownloadChatAttachmentAsync: InstantMessagingConnector IS NULL.");
          }
        }
      }
      catch (global::ServletConnector.Exceptions.IxdefenServletConnectorException xSC) { if (Trace.Active) Trace.DoException(xSC); throw; }
      catch (Exception x) { if (Trace.Active) Trace.DoException(x) ; }
      finally { if (Trace.Active) Trace.TWL("DownloadChatAttachmentAsync"); }
      return null;
    }

    /// <summary>
    /// Unlike the other attachment methods, this one swallows connector exceptions. No content, a
    /// missing connector and errors all return null.
    /// </summary>
    public ChatAttachmentList GetChatAttachmentList(string participantId, string groupChatId)
    {
      if (Trace.Active) Trace.TWE("GetChatAttachmentList");
      try
      {
        {
          if (InstantMessagingConnector != null)
          {
            return InstantMessagingConnector.GetChatAttachmentList(participantId,groupChatId);
          }
          else
          {
            if (Trace.Active) Trace.TW("GetChatAttachmentList: InstantMessagingConnector IS NULL.");
          }
        }
      }
      catch (global::ServletConnector.Exceptions.NoContentException) { if (Trace.Active) Trace.TW("GetChatAttachmentList: No content"); }
      catch (global::ServletConnector.Exceptions.IxdefenServletConnectorException xSC) { if (Trace.Active) Trace.DoException(xSC); }
      catch (Exception x) { if (Trace.Active) Trace.DoException(x) ; }
      finally { if (Trace.Active) Trace.TWL("GetChatAttachmentList"); }
      return null;
    }

  }
}
