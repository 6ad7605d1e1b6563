/*
 * Holds the settings in memory: a version string and the window location and size.
 * ConfigurationManager copies these to and from the serialized ConfigurationData. Version starts
 * as "2.0.0" and resetVersion puts that value back. Location and size stay at zero until they are
 * set.
 */
using System;
using System.Xml.Serialization;
using Siemens.PridaLorFusion.Lync.UIControl;
using PridaLor.Logger;

namespace Siemens.PridaLorFusion.Lync.Exe {
    #region --- class Configuration ---
    public class Configuration : IConfiguration {
        private string version = "2.0.0";
        private System.Drawing.Point location;
        private System.Drawing.Size size;

        #region --- IConfiguration Implementation ---

        public String getVersion() {
            return version;
        }

        public System.Drawing.Point getWindowLocation() {
            return location;
        }

        public void setWindowLocation(System.Drawing.Point location) {
            this.location = location;
        }

        public System.Drawing.Size getWindowSize() {
            return size;
        }

        public void setWindowSize(System.Drawing.Size size) {
            this.size = size;
        }

        public void setVersion(String Ver) {
            version = Ver;
        }

        public void resetVersion() {
            version = "2.0.0";
        }

        /// <summary>
        /// Used by ConfigurationManager in its Reading and Writing log lines.
        /// </summary>
        public override string ToString() {
            return "Version=" + version + ", " + 
                "Location=" + location.ToString() + ", " + 
                "Size=" + size.ToString();
        }
        #endregion
    }
    #endregion
}
