/*
 * Contract for looking up one contact by URI, or several by a search string.
 */
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Names
{
    
    public interface NamesDelegate
    {
        Contact findContact(string uri);

        Contact[] findContacts(string searchString);
    }
}
