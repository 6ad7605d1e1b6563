using System;

namespace Siemens.Symphonia.Services.ContactService
{
    /// <summary>
    /// A contact directory that hands out contacts with their presence and tells when a presence
    /// changes.
    /// </summary>
    public interface IOccaContacts
    {
        event EventHandler<OccaContactEventArgs> PresenceStateChanged;

        OccaContact GetOccaContactByEmailAndSubscribePresence(string sEmail);
    }
}
