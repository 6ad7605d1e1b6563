using UCCollaborationLib;
using System.Runtime.InteropServices.ComTypes;

namespace fenlaVik
{
    [System.Runtime.InteropServices.ComVisibleAttribute(true)]
    public partial class ContactsAndGroupsCallbackPridalor : _IContactsAndGroupsCallback, IConnectionPointContainer, IConnectionPoint
    {
    }
}
