/*
 * Singleton converting the client's list of modified elements into the API ModifiedElementList,
 * keeping each element's id and deleted flag together with the list's timerange.
 */
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Contact;
using OdcModifiedElementList = Siemens.OptiClient.RemoteControlObjects.ModifiedElementList;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Contact
{
    public sealed class ModifiedElementListMapper
    {
        /* ============================== Constants ============================= */
        private static readonly ModifiedElementListMapper INSTANCE = new ModifiedElementListMapper();

        private static LogDispatcher log = LogDispatcher.Instance;

        /* ============================ Constructors ============================ */
        private ModifiedElementListMapper()
        {
        }

        /* ============================= Publics ================================ */

        public static ModifiedElementListMapper getInstance()
        {
            return INSTANCE;
        }

        public ModifiedElementList mapToAPIObject(OdcModifiedElementList odcElementList)
        {
            if (odcElementList != null)
            {
                ModifiedElement[] modifiedElements = null;
                // A null element array stays null in the result instead of becoming empty.
                if (odcElementList.modifiedElements != null)
                {
                    int length = odcElementList.modifiedElements.Length;
                    int i = 0;
                    // The result has one entry per client element, in the same order.
                    modifiedElements = new ModifiedElement[length];
                    foreach (OptiClient.RemoteControlObjects.ModifiedElement me in odcElementList.modifiedElements)
                    {
                        // Each id goes through ContactIdMapper.mapToAPIObject without a null
                        // check, so every element must be non-null and carry an id.
                        modifiedElements[i] = new ModifiedElement(ContactIdMapper.getInstance().mapToAPIObject(me.id), me.deleted);
                        i++;
                    }
                }
                // timerange is passed through as received.
                return new ModifiedElementList(modifiedElements, odcElementList.timerange);
            }
            // A null list maps to null.
            return null;
        }
    }
}
