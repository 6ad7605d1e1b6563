// Stand-in for the Lync client model (Microsoft.Lync.Model.Extensibility): the automation that starts conversations in the running Lync, kept in memory.
namespace Microsoft.Lync.Model.Extensibility
{
  using System;
  using System.Collections.Generic;

  [Flags]
  public enum AutomationModalities
  {
    InstantMessage = 1,
    Audio = 2,
    Video = 4,
    SharedDesktop = 128
  }

  public enum AutomationModalitySettings
  {
    SharedDesktop
  }

  /// <summary>
  /// A conversation window Lync opened.
  /// </summary>
  public class ConversationWindow
  {
    internal ConversationWindow(AutomationModalities eModalities, IEnumerable<string> participantUris)
    {
      Modalities = eModalities;
      Participants = new List<string>(participantUris).AsReadOnly();
    }

    public IntPtr Handle
    {
      get { return IntPtr.Zero; }
    }

    public AutomationModalities Modalities { get; private set; }

    public IList<string> Participants { get; private set; }
  }

  public class Automation
  {
    internal Automation()
    {
    }

    /// <summary>
    /// The conversations started, the first first.
    /// </summary>
    public IList<ConversationWindow> ConversationWindows
    {
      get { lock (m_windows) return m_windows.ToArray(); }
    }

    /// <summary>
    /// Opens a conversation with the participants in the modalities; done at once, the callback
    /// is called before this returns.
    /// </summary>
    public IAsyncResult BeginStartConversation(AutomationModalities eModalities, IEnumerable<string> participantUris, IDictionary<AutomationModalitySettings, object> contextData, AsyncCallback callback, object state)
    {
      if (!Enum.IsDefined(typeof(AutomationModalities), eModalities))
        throw new ArgumentException("Value does not fall within the expected range.", "eModalities");
      ConversationWindow window = new ConversationWindow(eModalities, participantUris);
      lock (m_windows)
        m_windows.Add(window);
      StartResult result = new StartResult(window, state);
      if (callback != null)
        callback(result);
      return result;
    }

    public ConversationWindow EndStartConversation(IAsyncResult result)
    {
      return ((StartResult)result).Window;
    }

    private class StartResult : CompletedResult
    {
      public StartResult(ConversationWindow window, object state) : base(state)
      {
        Window = window;
      }

      public ConversationWindow Window { get; private set; }
    }

    private readonly List<ConversationWindow> m_windows = new List<ConversationWindow>();
  }
}
