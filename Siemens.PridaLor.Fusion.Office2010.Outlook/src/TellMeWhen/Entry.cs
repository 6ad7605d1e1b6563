using Siemens.NorsaRio.Sdk.Osc.Communication;
using Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.TellMeWhen
{
    /// <summary>
    /// One tell-me-when observation of a user. The observation id stays empty until the desktop
    /// client has created the observation.
    /// </summary>
    public class Entry
    {
        public Entry(string user, string observationId, NotificationType notificationType, string expires, ICommunicationAddress address)
        {
            User = user;
            ObservationId = observationId;
            NotificationType = notificationType;
            Expires = expires;
            Address = address;
        }

        public string User { get; private set; }
        public string ObservationId { get; set; }
        public NotificationType NotificationType { get; private set; }
        public string Expires { get; private set; }
        public ICommunicationAddress Address { get; private set; }
    }
}
