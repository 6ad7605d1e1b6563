/*
 * Builds a Runtime.Uri from an input string and attaches window parameters for showing it: width,
 * height, title, extended id and a navigation-bar flag, plus an optional help context id. The
 * constructors differ only in where the window size comes from.
 */
using System.Drawing;
using Siemens.Runtime;

namespace Siemens.OptiClient.RemoteControlAdapter.Utils.Web
{
    class SdkUri : Siemens.Runtime.Uri
    {
        internal SdkUri(string sInput, string sWindowTitle, string sExtentedId) : base(sInput)
        {
            bool bShowNavigationBar = false;
            // The default window is 600 by 650. The flag is written with bool.ToString, so
            // shownavigationbar is "False".
            Size size = new Size(600, 650);

            SetParam("windowwidth", size.Width.ToString());
            SetParam("windowheight", size.Height.ToString());
            SetParam("windowtitle", sWindowTitle);
            SetParam("extendedid", sExtentedId);
            SetParam("shownavigationbar", bShowNavigationBar.ToString ());
        }
        internal SdkUri(string sInput, string sWindowTitle, string sExtentedId, int wwidth, int wheight) : base(sInput)
        {
            bool bShowNavigationBar = false;
            Size size = new Size(wwidth, wheight);

            SetParam("windowwidth", size.Width.ToString());
            SetParam("windowheight", size.Height.ToString());
            SetParam("windowtitle", sWindowTitle);
            SetParam("extendedid", sExtentedId);
            SetParam("shownavigationbar", bShowNavigationBar.ToString());
        }
        /// <summary>
        /// Chains to the default-size constructor, then adds helpcontextid as decimal text.
        /// </summary>
        internal SdkUri(string sInput, string sWindowTitle, string sExtentedId, int helpIndex) : this(sInput, sWindowTitle, sExtentedId)
        {
            SetParam("helpcontextid", helpIndex.ToString());
        }
    }
}
