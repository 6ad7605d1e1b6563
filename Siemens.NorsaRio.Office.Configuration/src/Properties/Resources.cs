/*
 * Gives typed access to the options dialog's embedded images through one shared ResourceManager.
 */
namespace Siemens.NorsaRio.Office.Configuration.Properties
{
    /// <summary>
    /// The images of the options dialog (Properties/Resources.resx, embedded as
    /// Siemens.NorsaRio.Office.Configuration.Properties.Resources.resources).
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                // The manager is created on first access and then reused. Its base name must match
                // the embedded resource name, or every lookup fails.
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("Siemens.NorsaRio.Office.Configuration.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Drawing.Bitmap elmerio_harmonize
        {
            // GetObject returns null when no resource has this name, so callers can receive a null
            // bitmap.
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("elmerio_harmonize"); }
        }
    }
}
