/*
 * Provides the self object that the client hands to the host. It holds the user's own contact,
 * looked up by URI in the contact manager passed in, along with a one-slot phone array. Contact
 * and Phones return data; nearly every other member logs and throws NotSupportedException, and so
 * do all the connection point methods. The two events are declared for _ISelfEvents_Event, but
 * nothing in this class raises them.
 */
using System;
using System.Diagnostics;
using System.Runtime.InteropServices;
using UCCollaborationLib;

namespace fenlaVik
{
    /// <summary>
    ///  This class must be instantiated as COM object and implment the :
    ///  - ISell please runregasm -verbose -tlb <DLL_NAME>
    /// </summary>
    /// 
    [ComVisible(true)]
    public class SelfPridalor : Self, ISelf, _ISelfEvents_Event, System.Runtime.InteropServices.ComTypes.IConnectionPointContainer, System.Runtime.InteropServices.ComTypes.IConnectionPoint
    {
        // Logger
        private static readonly log4net.ILog log = log4net.LogManager.GetLogger("SelfPridalor");

        //variable
        private ContactPridaLor mySelf;
        /// <summary>
        /// Nothing in this class fills the single slot, so Phones returns a length-1 array whose
        /// element is null.
        /// </summary>
        private PhonePridalor[] _phones = new PhonePridalor[1];

        /// <summary>
        /// The self contact is looked up by URI in the given contact manager; if the lookup yields
        /// something other than a ContactPridaLor, mySelf stays null and Contact returns null.
        /// </summary>
        public SelfPridalor(ContactManagerPridaLor contactMgn, string id)
        {
            // Get self contact
            Contact _contact = contactMgn.GetContactByUri(id);
            mySelf = _contact as ContactPridaLor;
        }

        /// <summary>
        /// Like most members below, this logs and then throws, so a host that probes for phone
        /// support gets NotSupportedException.
        /// </summary>
        public bool CanSetPhone(ContactEndpointType _phoneType)
        {
            log.Debug("CanSetPhone");
            throw new System.NotSupportedException();
        }

        public Contact Contact
        {
            get
            {
                log.Debug("Get the self contact");
                return mySelf;
            }
        }

        /// <summary>
        /// CreatePhone, GetPhone, SetPhone and RemovePhone all throw, so _phones cannot change
        /// through this class's phone methods.
        /// </summary>
        public Phone CreatePhone(ContactEndpointType _phoneType, string _phoneUri, bool _toBePublished = false)
        {
            log.Debug("CreatePhone");
            throw new System.NotSupportedException();
        }

        public Phone GetPhone(ContactEndpointType _phoneType)
        {
            log.Debug("GetPhone");
            throw new System.NotSupportedException();
        }

        public CustomAvailabilityState[] GetPublishableCustomAvailabilityStates(int _localeId = 0)
        {
            log.Debug("CustomAvailabilityState");
            throw new System.NotSupportedException();
        }

        public object GetSettingInternal(SettingItemTypeInternal _settingItem)
        {
            log.Debug("CustomAvailabilityState");
            throw new System.NotSupportedException();
        }

        public bool IsInResiliencyMode
        {
            get
            {
                log.Debug("CustomAvailabilityState");
                throw new System.NotSupportedException();
            }
        }

        public AccessPermission[] Permissions
        {
            get
            {
                log.Debug("CustomAvailabilityState");
                throw new System.NotSupportedException();
            }
        }

        public Phone[] Phones
        {
            get
            {
                log.Debug("Phones");
                // Returns the field's own array reference, not a copy, so a caller that writes
                // into the returned array changes _phones.
                return this._phones;
            }
        }

        public bool PhotoDisplayed
        {
            get
            {
                log.Debug("PhotoDisplayed property");
                throw new System.NotSupportedException();
            }
        }

        public AsynchronousOperation PublishContactInformation(PublishableContactInformationType[] _publishablePresenceItemTypes, object[] _publishablePresenceItemValues, [Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.IUnknown)] object _selfCallback, [Optional] object _state)
        {
            log.Debug("PublishContactInformation");
            throw new System.NotSupportedException();
        }

        public AsynchronousOperation RemovePhone(ContactEndpointType _phoneType, [Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.IUnknown)] object _selfCallback, [Optional] object _state)
        {
            log.Debug("RemovePhone");
            throw new System.NotSupportedException();
        }

        public AsynchronousOperation SetPhone(UCCollaborationLib.ContactEndpointType _phoneType, string _phoneUri, bool _toBePublished = false, [MarshalAs(UnmanagedType.IUnknown)] object _selfCallback = null, object _state = null)
        {
            log.Debug("SetPhone");
            throw new System.NotSupportedException();
        }

        public AsynchronousOperation SetPhones(Phone[] _phones, [Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.IUnknown)] object _selfCallback, [Optional] object _state)
        {
            log.Debug("TestCallEndpoint");
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// These explicit ISelf members return System.Array and all of them throw. A caller going
        /// through ISelf.Phones therefore gets an exception, while the class's own Phones property
        /// returns the array.
        /// </summary>
        System.Array ISelf.GetPublishableCustomAvailabilityStates(int _localeId = 0)
        {
            log.Debug("GetPublishableCustomAvailabilityStates");
            throw new System.NotSupportedException();
        }

        System.Array ISelf.Permissions
        {
            get
            {
                log.Debug("Permissions properties");
                throw new System.NotSupportedException();
            }
        }

        System.Array ISelf.Phones
        {
            get
            {
                log.Debug("Phones properties");
                throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// Array overload of PublishContactInformation, picked by parameter types; it throws just
        /// as the typed overload does.
        /// </summary>
        public AsynchronousOperation PublishContactInformation(System.Array _publishablePresenceItemTypes, System.Array _publishablePresenceItemValues, [Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.IUnknown)] object _selfCallback, [Optional] object _state)
        {
            log.Debug("PublishContactInformation");
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Array overload of SetPhones; it also throws.
        /// </summary>
        public AsynchronousOperation SetPhones(System.Array _phones, [Optional, DefaultParameterValue(null), MarshalAs(UnmanagedType.IUnknown)] object _selfCallback, [Optional] object _state)
        {
            log.Debug("SetPhones");
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Unlike most members, this one throws without logging first.
        /// </summary>
        public ContactEndpoint TestCallEndpoint
        {
            get
            {
                throw new System.NotSupportedException();
            }
        }

        /// <summary>
        /// Handlers can be attached to these events, but nothing in this class invokes either one,
        /// so attached handlers are not called from here.
        /// </summary>
        public event _ISelfEvents_OnPhonesChangedEventHandler OnPhonesChanged;
        public event _ISelfEvents_OnResiliencyModeChangedEventHandler OnResiliencyModeChanged;

        /// <summary>
        /// Implementation of IConnectionPointContainer interface
        /// </summary>
        /// <param name="ppEnum"></param>
        public void EnumConnectionPoints(out System.Runtime.InteropServices.ComTypes.IEnumConnectionPoints ppEnum)
        {
            // Every connection point method on this class throws. Unlike ClientPridalor, it offers
            // no connection point, so FindConnectionPoint and Advise fail.
            throw new System.NotSupportedException();
        }
        public void FindConnectionPoint(ref Guid riid, out System.Runtime.InteropServices.ComTypes.IConnectionPoint ppCP)
        {
            throw new System.NotSupportedException();
        }
        public void Advise(object pUnkSink, out int pdwCookie)
        {
            throw new System.NotSupportedException();
        }
        public void EnumConnections(out System.Runtime.InteropServices.ComTypes.IEnumConnections ppEnum)
        {
            throw new System.NotSupportedException();
        }
        public void GetConnectionInterface(out Guid pIID)
        {
            throw new System.NotSupportedException();
        }
        public void GetConnectionPointContainer(out System.Runtime.InteropServices.ComTypes.IConnectionPointContainer ppCPC)
        {
            throw new System.NotSupportedException();
        }
        public void Unadvise(int dwCookie)
        {
            // Unadvise also throws, so no cookie can be released here.
            throw new System.NotSupportedException();
        }
    }
}
