/*
 * Splits a dotted version string into four integer parts and exposes the first two.
 */
using System;

using PridaLor.Logger;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Personalization {
    internal class VersionDescriptor {
        protected static LogDispatcher log = LogDispatcher.Instance;

        private int majorVersion;
        private int minorVersion;
        private int buildVersion;
        private int hotfixVersion;

        internal VersionDescriptor(string version) {
            string[] array = version.Split('.');
            if (array.Length == 4) {
                try {
                    majorVersion = Convert.ToInt32(array[0]);
                    minorVersion = Convert.ToInt32(array[1]);
                    buildVersion = Convert.ToInt32(array[2]);
                    hotfixVersion = Convert.ToInt32(array[3]);
                } catch (Exception ex) {
                    log.error("Caught an unexpected exception while converting the version info. {0}", ex);
                }
            }
        }

        internal int getMajorVersion() {
            return majorVersion;
        }
        internal int getMinorVersion() {
            return minorVersion;
        }
    }
}
