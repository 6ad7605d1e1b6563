using System;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Outlook;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook
{
    /// <summary>
    /// Holds one object handed out by Outlook for a using block and releases it when disposed.
    /// The typed properties give the object as that type, or null when it is of another type.
    /// </summary>
    public sealed class SafeCOMObject : IDisposable
    {
        private object comObject;

        public SafeCOMObject(object comObject)
        {
            this.comObject = comObject;
        }

        public Microsoft.Office.Interop.Outlook.Explorer Explorer { get { return comObject as Microsoft.Office.Interop.Outlook.Explorer; } }
        public Selection Selection { get { return comObject as Selection; } }
        public MAPIFolder MAPIFolder { get { return comObject as MAPIFolder; } }
        public Attachments Attachments { get { return comObject as Attachments; } }
        public Attachment Attachment { get { return comObject as Attachment; } }

        public void Dispose()
        {
            // Only a runtime-callable wrapper holds a reference count; a managed object is left to the collector.
            if (comObject != null && Marshal.IsComObject(comObject))
            {
                Marshal.ReleaseComObject(comObject);
            }
            comObject = null;
        }
    }
}
