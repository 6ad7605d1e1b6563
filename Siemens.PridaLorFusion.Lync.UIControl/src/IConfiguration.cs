using System;

namespace Siemens.PridaLorFusion.Lync.UIControl {
    /// <summary>
    /// The window settings of the Lync tab window: position, size and the version of the settings.
    /// </summary>
    public interface IConfiguration {
        String getVersion();
        void setVersion(String Ver);
        System.Drawing.Point getWindowLocation();
        void setWindowLocation(System.Drawing.Point location);
        System.Drawing.Size getWindowSize();
        void setWindowSize(System.Drawing.Size size);
    }
}
