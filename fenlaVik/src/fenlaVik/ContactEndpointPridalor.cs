/*
 * Holds a COM-visible contact endpoint whose display name, URI, type and modality types are set
 * once by the constructor. DisplayName, Type and Uri are read-only and return the stored values.
 */
using System;
using UCCollaborationLib;
using System.Runtime.InteropServices.ComTypes;

namespace fenlaVik
{
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public partial class ContactEndpointPridalor : ContactEndpoint, IContactEndpoint, IConnectionPointContainer, IConnectionPoint
    {
        string _displayName = string.Empty;
        string _uri = string.Empty;
        ModalityTypes _modalityTypes;
        ContactEndpointType _type;

        public ContactEndpointPridalor(string displayname, string uri, ContactEndpointType type, ModalityTypes modalityTypes)
        {
            _displayName = displayname;
            _uri = uri;
            _type = type;
            _modalityTypes = modalityTypes;
        }

        /// <summary>
        /// Returns true for any requested modalities without looking at the argument or the stored
        /// modality types.
        /// </summary>
        public bool CanStart(ModalityTypes modalityTypes)
        {
            return true;
        }

        public string DisplayName
        {
            get { return _displayName; }
        }

        public ContactEndpointType Type
        {
            get { return _type; }
        }

        public string Uri
        {
            get { return _uri; }
        }
    }
}
