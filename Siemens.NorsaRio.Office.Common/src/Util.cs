using System.ComponentModel;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using Siemens.NorsaRio.Office.Resources;

namespace Siemens.NorsaRio.Office.Common
{
    /// <summary>
    /// Puts the add-in's forms into Outlook's user-interface language.
    /// </summary>
    public static class Util
    {
        /// <summary>
        /// The language of Outlook's user interface: the LCID Office keeps under
        /// Software\Microsoft\Office\&lt;version&gt;\Common\LanguageResources (UILanguage), else the
        /// thread's UI culture.
        /// </summary>
        public static CultureInfo OutlookUILang
        {
            get
            {
                try
                {
                    string version = AddinUtil.OutlookInstance == null ? null : AddinUtil.OutlookInstance.Version;
                    if (!string.IsNullOrEmpty(version))
                    {
                        object lcid = RegistryWrapper.GetValueForUser(@"Software\Microsoft\Office\" + version.Split('.')[0] + @".0\Common\LanguageResources", "UILanguage", null);
                        if (lcid is int)
                            return new CultureInfo((int)lcid);
                    }
                }
                catch (CultureNotFoundException)
                {
                }
                return Thread.CurrentThread.CurrentUICulture;
            }
        }

        /// <summary>
        /// Makes culture the UI culture of the thread and of the add-in's resources, and applies the
        /// form's own localized resources (when it has any) to it and its controls.
        /// </summary>
        public static void ResetControlToCulture(Control control, CultureInfo culture)
        {
            Thread.CurrentThread.CurrentUICulture = culture;
            AddinResources.Culture = culture;
            if (control.GetType().Assembly.GetManifestResourceInfo(control.GetType().FullName + ".resources") == null)
                return;
            var resources = new ComponentResourceManager(control.GetType());
            resources.ApplyResources(control, "$this", culture);
            ApplyToChildren(resources, control, culture);
        }

        private static void ApplyToChildren(ComponentResourceManager resources, Control parent, CultureInfo culture)
        {
            foreach (Control child in parent.Controls)
            {
                resources.ApplyResources(child, child.Name, culture);
                ApplyToChildren(resources, child, culture);
            }
        }
    }
}
