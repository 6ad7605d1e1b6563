/*
 * Defines a Windows Forms window that sets the session-wide user agent of the URL moniker library
 * when it is built, picks its icon from a registry flag, and takes its on-screen bounds from a
 * rectangle passed to the constructor. The rectangle is stored first and applied in OnLoad, and
 * only if it is not empty. Helper methods read x, y, w and h query parameters from a URL into a
 * rectangle and widen it for the window frame.
 */
using System;
using System.Drawing;
using System.Text;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Regions
{
    internal class webclient_form : Form
    {
        /// <summary>
        /// Bounds requested by the caller; OnLoad applies them unless they are empty.
        /// </summary>
        private System.Drawing.Rectangle _rcBounds;

        /// <summary>
        /// Passed to UrlMkSetSessionOption in InitializeVariables when the form is built.
        /// </summary>
        internal static string user_agent = "Fusion4Outlook/70.1.27.0 (Windows NT 6.1; WOW64; Trident/7.0; rv:11.0) like Gecko";

        private const int URLMON_OPTION_USERAGENT = 0x10000001;

        private System.Windows.Forms.FormWindowState _windowStateBeforeMinimize;

        [DllImport("urlmon.dll")]
        private static extern Int32 UrlMkSetSessionOption(Int32 option, System.Text.StringBuilder buffer, UInt32 size, UInt32 reserved);

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="bounds">bounds</param>
        public webclient_form(Rectangle bounds)
        {
            _rcBounds = bounds;
            InitializeComponent();
            Common.Tools.Util.ResetControlToCulture((Control)this, Common.Tools.Util.ThisAddinCulture);
            this.InitializeVariables();
        }

        /// <summary>
        /// Method required for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // webclient_form
            // 
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void InitializeVariables()
        {
            StringBuilder user_agent_string = new StringBuilder(user_agent);

            // The option applies to the URL moniker session of the whole process, not just this
            // form; the size passed is the string's character count.
            UrlMkSetSessionOption(URLMON_OPTION_USERAGENT, user_agent_string, (uint)user_agent_string.Length, 0);

            if (Registry.IsPridaLorUcConnector)
            {
                Icon = AddinResources.new_icon;
            } else
            {
                Icon = AddinResources.new_fusion;
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            if (Trace.Active)
            {
                Trace.TW("OnLoad: bounds: " + Bounds + ", _rcBounds: " + _rcBounds);
            }
            // An empty rectangle leaves the bounds the form already has; setting Bounds before
            // base.OnLoad means Load handlers see the final size.
            if (_rcBounds.IsEmpty == false)
            {
                Bounds = _rcBounds;
            }
            base.OnLoad(e);
        }

        protected override void OnLocationChanged(EventArgs e)
        {
            base.OnLocationChanged(e);

            // Records the last state other than Minimized, so after the window is minimized it
            // still holds Normal or Maximized.
            if (WindowState != FormWindowState.Minimized)
            {
                _windowStateBeforeMinimize = WindowState;
            }
        }

        public static int ToInt(string sText)
		{
			return ToInt(sText, 0);
		}
		
		/// <summary>
		/// Uses int.TryParse, so null, empty or non-numeric text gives iDefault; for example
		/// ToInt("abc") returns 0.
		/// </summary>
		public static int ToInt(string sText, int iDefault)
		{
			if (!String.IsNullOrEmpty(sText))
			{
				int iResReturn = iDefault;
				if (int.TryParse(sText, out iResReturn))
				{
					return iResReturn;
				}
			}
			return iDefault;
		}

		private Rectangle GetBounds(String url)
		{
			Rectangle size = GetBoundsFromUrL(url);

			// Any non-empty result counts, so a URL that gives only x still gets the frame added.
			if (size != Rectangle.Empty)
			{
				// Additional w/h for borders and title
				size.Width += SystemInformation.FrameBorderSize.Width * 2;
				// For example, with a 4-pixel frame border and a 23-pixel caption, a 600 by 400
				// request becomes 608 by 427.
				size.Height += SystemInformation.FrameBorderSize.Height + SystemInformation.CaptionHeight;
			}
			else
			{
				// default size when nothing else was specified
				size = new Rectangle(60, 70, 616, 413);
			}
			return size;
		}

		private Rectangle GetBoundsFromUrL(String sUrl)
		{
			if (Trace.Active)
			{
				Trace.TWE("GetBoundsFromUrL", sUrl);
			}

			Rectangle rcSize = Rectangle.Empty;
			String[] arrCmd;

			// The whole URL is lowercased first, so X=10 and x=10 are read alike; only the text
			// between the first and second '?' is parsed as the query.
			String[] arrUrl = sUrl.ToLowerInvariant().Split('?');
			if (arrUrl.Length > 1)
			{
				arrCmd = arrUrl[1].Split('&');
			}
			else
			{
				if (Trace.Active)
				{
					Trace.TWL("GetBoundsFromUrL", rcSize);
				}
				// Without a query the result is Rectangle.Empty, which GetBounds replaces with its
				// default rectangle.
				return rcSize;
			}

			foreach (String sCmd in arrCmd)
			{
				// Keys are matched by prefix, and any key that is missing stays 0; for
				// "page?x=10&w=300" the result is X 10, Y 0, width 300 and height 0.
				if (sCmd.StartsWith("x="))
				{
					rcSize.X = ToInt(sCmd.Replace("x=", ""));
				}
				else if (sCmd.StartsWith("y="))
				{
					rcSize.Y = ToInt(sCmd.Replace("y=", ""));
				}
				else if (sCmd.StartsWith("w="))
				{
					rcSize.Width = ToInt(sCmd.Replace("w=", ""));
				}
				else if (sCmd.StartsWith("h="))
				{
					rcSize.Height = ToInt(sCmd.Replace("h=", ""));
				}
			}

			if (Trace.Active)
			{
				Trace.TWL("GetBoundsFromUrL", rcSize);
			}
			return rcSize;
		}
    }
}
