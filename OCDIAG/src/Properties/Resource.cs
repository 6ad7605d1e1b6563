using System.Drawing;
using System.IO;
using System.Reflection;

namespace OCDIAG.Properties
{
    /// <summary>
    /// The icons embedded in the assembly (src/Resources).
    /// </summary>
    internal class Resource
    {
        /// <summary>
        /// PridaLor logo, the window icon.
        /// </summary>
        internal static Icon oc
        {
            get { return load("oc.ico"); }
        }

        /// <summary>
        /// Magnifier, the window icon while searching.
        /// </summary>
        internal static Icon magnifier
        {
            get { return load("magnifier.ico"); }
        }

        private static Icon load(string name)
        {
            using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("OCDIAG.Resources." + name))
            {
                return new Icon(stream);
            }
        }
    }
}
