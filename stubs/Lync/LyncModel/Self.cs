// Stand-in for the Lync client model (Microsoft.Lync.Model): the signed-in user, who publishes his own presence.
namespace Microsoft.Lync.Model
{
  using System;
  using System.Collections.Generic;

  public class Self
  {
    internal Self()
    {
      Contact = new Contact();
    }

    public Contact Contact { get; private set; }

    /// <summary>
    /// Publishes the own contact's information; done at once, the callback is called on a thread
    /// of the pool.
    /// </summary>
    public IAsyncResult BeginPublishContactInformation(IDictionary<PublishableContactInformationType, object> contactInformation, AsyncCallback callback, object state)
    {
      CompletedResult result = new CompletedResult(state);
      Contact.Publish(contactInformation);
      if (callback != null)
        System.Threading.ThreadPool.QueueUserWorkItem(s => callback(result));
      return result;
    }

    public void EndPublishContactInformation(IAsyncResult result)
    {
    }
  }

  /// <summary>The result of an operation done at once (the stand-in's Begin* calls).</summary>
  internal class CompletedResult : IAsyncResult
  {
    public CompletedResult(object state)
    {
      AsyncState = state;
    }

    public object AsyncState { get; private set; }

    public System.Threading.WaitHandle AsyncWaitHandle
    {
      get { return new System.Threading.ManualResetEvent(true); }
    }

    public bool CompletedSynchronously
    {
      get { return true; }
    }

    public bool IsCompleted
    {
      get { return true; }
    }
  }
}
