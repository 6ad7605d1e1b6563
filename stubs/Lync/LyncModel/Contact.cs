// Stand-in for the Lync client model (Microsoft.Lync.Model): a contact with the information Lync keeps for it.
namespace Microsoft.Lync.Model
{
  using System;
  using System.Collections.Generic;

  public class Contact
  {
    internal Contact()
    {
      m_information[ContactInformationType.Availability] = ContactAvailability.None;
    }

    /// <summary>
    /// The contact of the SIP address ("sip:name@domain"), known by its e-mail address.
    /// </summary>
    internal Contact(string sUri)
      : this()
    {
      // The e-mail address here is only the URI without a case-sensitive "sip:" prefix; the real
      // Contact gets its information from the Lync client, not from the URI.
      m_information[ContactInformationType.EmailAddress] = sUri.StartsWith("sip:") ? sUri.Substring(4) : sUri;
    }

    public event EventHandler<ContactInformationChangedEventArgs> ContactInformationChanged;

    public object GetContactInformation(ContactInformationType eType)
    {
      object value;
      lock (m_information)
        return m_information.TryGetValue(eType, out value) ? value : null;
    }

    internal void Publish(IDictionary<PublishableContactInformationType, object> contactInformation)
    {
      List<ContactInformationType> changed = new List<ContactInformationType>();
      lock (m_information)
      {
        foreach (KeyValuePair<PublishableContactInformationType, object> item in contactInformation)
        {
          ContactInformationType eType = (ContactInformationType)Enum.Parse(typeof(ContactInformationType), item.Key.ToString());
          object old;
          if (m_information.TryGetValue(eType, out old) && Equals(old, item.Value))
            continue;
          m_information[eType] = item.Value;
          changed.Add(eType);
        }
      }
      if (changed.Count > 0 && ContactInformationChanged != null)
        ContactInformationChanged(this, new ContactInformationChangedEventArgs(changed));
    }

    private readonly Dictionary<ContactInformationType, object> m_information = new Dictionary<ContactInformationType, object>();
  }
}
