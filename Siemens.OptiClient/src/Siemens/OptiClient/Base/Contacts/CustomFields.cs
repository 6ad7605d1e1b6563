namespace Siemens.OptiClient.Base.Contacts
{
  using System.Collections.Generic;

  /// <summary>
  /// The free fields of a contact by name; a missing field reads null.
  /// </summary>
  public class CustomFields
  {
    public string this[string sName]
    {
      get
      {
        string sValue;
        return m_fields.TryGetValue(sName, out sValue) ? sValue : null;
      }
      set { m_fields[sName] = value; }
    }

    public void Set(string sName, string sValue)
    {
      m_fields[sName] = sValue;
    }

    public bool ContainsKey(string sName)
    {
      return m_fields.ContainsKey(sName);
    }

    public void Remove(string sName)
    {
      m_fields.Remove(sName);
    }

    public string Get(string sName)
    {
      return this[sName];
    }

    public void Clear()
    {
      m_fields.Clear();
    }

    /// <summary>
    /// Forgets every field when the client ends.
    /// </summary>
    public void ClearForShutdown()
    {
      Clear();
    }

    private readonly Dictionary<string, string> m_fields = new Dictionary<string, string>();
  }
}
