/*
 * Wraps an inspector showing a contact; every property change on the contact rebuilds the
 * communication resolver and address from the current item, so the cached address follows the
 * user's edits.
 */
using System.Collections.Generic;

using Microsoft.Office.Interop.Outlook;

using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration.Deployment;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration;
using Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper;
using ContactItem = Microsoft.Office.Interop.Outlook.ContactItem;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Inspector.Wrapper
{
    public partial class ContactInspectorWrapper : AbstractCallBasedInspectorWrapper
    {
        List<WrappedControlDescription> wrappers = null;
        protected ContactItem Item = null;

        public ContactInspectorWrapper(Microsoft.Office.Interop.Outlook.Inspector inspector)
            : base(inspector)
        {
        }

        private void Item_PropertyChange(string name)
        {
            log.info("ContactInspector property changed");
            // Calling through base runs the base implementation directly, even if a further
            // subclass overrides reinitializeCommunicationResolver.
            base.reinitializeCommunicationResolver();
        }



    }
}
