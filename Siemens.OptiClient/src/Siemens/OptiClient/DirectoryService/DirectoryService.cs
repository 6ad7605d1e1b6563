namespace Siemens.OptiClient.DirectoryService
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Threading;
  using Siemens.OptiClient.Base.Contacts;
  using Siemens.OptiClient.Plugins;
  using Siemens.OptiClient.Plugins.Services;

  /// <summary>
  /// A service that finds contacts in its directories. Search runs the provider's
  /// SearchOnDirectory for each criteria on a thread of its own and tells the contacts found by
  /// SearchCompleted; a search longer than ThreadAbortTimeout (ms) ends with what it has.
  /// </summary>
  public abstract partial class DirectoryService : Service
  {
    protected DirectoryService(Plugin plugin, string sName, string sId, bool bIsConnected)
      : base(plugin, sName, sId, bIsConnected)
    {
      ThreadAbortTimeout = 30000;
    }

    public event EventHandler<SearchResultEventArgs> SearchCompleted;

    public new abstract string Id { get; }

    public abstract string Text { get; }

    public int ThreadAbortTimeout { get; set; }

    /// <summary>
    /// Whether the user's licence allows the directory.
    /// </summary>
    public bool IsLicensed { get; protected set; }

    /// <summary>
    /// Whether the last search found more than it may give.
    /// </summary>
    public bool IsSizeLimitExceeded { get; protected set; }

    /// <summary>
    /// The contacts of the server user with the id (at most iMaxResults), from the cache when
    /// bUseCache and the user was looked up before.
    /// </summary>
    public virtual IList<Contact> SearchByUserId(string sUserId, int iMaxResults, bool bUseCache)
    {
      List<Contact> contacts;
      lock (m_cache)
      {
        if (bUseCache && m_cache.TryGetValue(sUserId, out contacts))
          return contacts;
      }
      contacts = new List<Contact>();
      SearchCriteria criteria = new SearchCriteria(Operation.Equal);
      criteria.Add(Criterions.SymUserId, sUserId);
      foreach (Directory directory in Directories)
      {
        IList<Contact> found = SearchOnDirectory(criteria, directory);
        if (found != null)
          contacts.AddRange(found.Where(c => !contacts.Contains(c)));
        if (contacts.Count >= iMaxResults)
          break;
      }
      contacts = contacts.Take(iMaxResults).ToList();
      lock (m_cache)
        m_cache[sUserId] = contacts;
      return contacts;
    }

    /// <summary>
    /// Forgets the contacts found so far.
    /// </summary>
    public virtual void ClearContactCaches()
    {
      lock (m_cache)
        m_cache.Clear();
    }

    public Directory[] Directories
    {
      get { lock (m_directories) return m_directories.ToArray(); }
    }

    /// <summary>
    /// The contacts like the filter contact; none unless the provider has a way.
    /// </summary>
    public virtual Contact[] Search(Contact contactFilter)
    {
      return new Contact[0];
    }

    public void Search(SearchFilter searchFilter, Directory directory, int iSearchId)
    {
      Thread thread = new Thread(() =>
      {
        List<Contact> contacts = new List<Contact>();
        bool bAborted = false;
        Thread worker = new Thread(() =>
        {
          foreach (SearchCriteria criteria in searchFilter)
          {
            IList<Contact> found = SearchOnDirectory(criteria, directory);
            if (found == null)
              continue;
            lock (contacts)
              contacts.AddRange(found.Where(c => !contacts.Contains(c)));
          }
        });
        worker.IsBackground = true;
        worker.Start();
        if (!worker.Join(ThreadAbortTimeout))
          bAborted = true;
        EventHandler<SearchResultEventArgs> handler = SearchCompleted;
        Contact[] result;
        lock (contacts)
          result = contacts.ToArray();
        if (handler != null)
          handler(this, new SearchResultEventArgs(iSearchId, result, bAborted));
      });
      thread.IsBackground = true;
      thread.Name = "DirectorySearch";
      thread.Start();
    }

    protected abstract IList<Contact> SearchOnDirectory(SearchCriteria searchCriteria, Directory directory);

    protected Directory AddDirectory(string sId, string sText)
    {
      Directory directory = new Directory(this, sId, sText);
      lock (m_directories)
        m_directories.Add(directory);
      return directory;
    }

    /// <summary>
    /// Starts afresh: the caches and the size limit flag are cleared.
    /// </summary>
    protected void Reset()
    {
      ClearContactCaches();
      IsSizeLimitExceeded = false;
    }

    protected Directory GetDirectory(string sId)
    {
      return Directories.FirstOrDefault(d => d.Id == sId);
    }

    private readonly List<Directory> m_directories = new List<Directory>();
    private readonly Dictionary<string, List<Contact>> m_cache = new Dictionary<string, List<Contact>>();
  }
}
