/*
 * Holds one process-wide speed dial form and shows it near the mouse pointer. The static
 * initializer builds the single instance; its constructor logs every screen's geometry and creates
 * the form, and it rethrows any failure, which then surfaces as a type initialization error on
 * access to Instance. Show fills the form's name cache on the first call only, positions the form
 * with GetScreenPosition, resets it and displays it, logging failures instead of throwing them.
 * The speed dial button also calls GetScreenPosition on its own to place its extended view window.
 */
using System;
using System.Linq;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Forms;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration;
using System.Windows.Forms;
using System.Drawing;
using PridaLor.Logger;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper
{
    public class ConnectToGlobal
    {
        public static ConnectToGlobal Instance { get; } = new ConnectToGlobal();

        /// <summary>
        /// Created once in the constructor and reused by every Show call.
        /// </summary>
        public SpeedDialForm speedDialForm;
        LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Set after the first cache attempt whether it succeeded or not, so a failed fill is not
        /// retried by Show.
        /// </summary>
        bool cacheInitialized = false;

        /// <summary>
        /// Private, so Instance is the only object of this class.
        /// </summary>
        ConnectToGlobal()
        {
            try
            {
                log.debug("user has {0} screens", new object[] { Screen.AllScreens.Length });
                foreach (Screen screen in Screen.AllScreens)
                {
                    log.debug("screen name: {0}", new object[] { screen.DeviceName });
                    log.debug("screen is primary? {0}", new object[] { screen.Primary });
                    log.debug("screen bounds: position: (X{0}, Y{1})", new object[] { screen.Bounds.X, screen.Bounds.Y });
                    log.debug("screen bounds: area: (W{0}, H{1})", new object[] { screen.Bounds.Width, screen.Bounds.Height });
                    log.debug("screen working area: position: (X{0}, Y{1})", new object[] { screen.WorkingArea.X, screen.WorkingArea.Y });
                    log.debug("screen working area: area: (W{0}, H{1})", new object[] { screen.WorkingArea.Width, screen.WorkingArea.Height });
                }

                speedDialForm = new SpeedDialForm(false);
                log.debug("form successfully constructed");
            }
            catch (Exception e)
            {
                log.error("rethrowing exception in ConnectToGlobal constructor {0}", new object[] { e });
                throw;
            }
        }

        /// <summary>
        /// Does nothing except log. Calling it requires Instance, which makes the form get built
        /// when this runs rather than on the first Show.
        /// </summary>
        public void Initialize()
        {
            log.info("ConnectToGlobal initialized");
        }

        /// <summary>
        /// The form's top-left corner sits 5 pixels left of the pointer and is pulled back if its
        /// right edge would pass the right edge of the pointer's screen, which includes the
        /// screen's X offset. Example: screen right edge 1920, form width 400, pointer X 1800 gives
        /// x = 1795; 1795 + 400 &gt; 1920, so x becomes 1920 − 400 − 5 = 1515.
        /// </summary>
        public Point GetScreenPosition()
        {
            Point loc = Cursor.Position;

            // Only X is shifted. Y stays at the pointer's Y, and no vertical clamp is applied.
            int x = loc.X - 5;
            int y = loc.Y;
            log.debug("mouse position: (X{0}, Y{1})", new object[] { x, y });

            Screen mouseScreen = Screen.FromPoint(loc);
            log.debug("mousescreen name: {0}", new object[] { mouseScreen.DeviceName });
            log.debug("mousescreen is primary? {0}", new object[] { mouseScreen.Primary });
            log.debug("mousescreen bounds: position: (X{0}, Y{1})", new object[] { mouseScreen.Bounds.X, mouseScreen.Bounds.Y });
            log.debug("mousescreen bounds: area: (W{0}, H{1})", new object[] { mouseScreen.Bounds.Width, mouseScreen.Bounds.Height });
            log.debug("mousescreen working area: position: (X{0}, Y{1})", new object[] { mouseScreen.WorkingArea.X, mouseScreen.WorkingArea.Y });
            log.debug("mousescreen working area: area: (W{0}, H{1})", new object[] { mouseScreen.WorkingArea.Width, mouseScreen.WorkingArea.Height });

            int screenWidth = mouseScreen.Bounds.Width;

            if (x > screenWidth)
            {
                // No left clamp follows this adjustment. A form wider than the screen ends up at a
                // negative X, for example right edge 1920 and width 2000 give x = -85.
                if (x + speedDialForm.Size.Width > mouseScreen.Bounds.Right)
                    x = mouseScreen.Bounds.Right - speedDialForm.Size.Width - 5;
            }
            else
            {
                if (x + speedDialForm.Size.Width > mouseScreen.Bounds.Right)
                    x = mouseScreen.Bounds.Right - speedDialForm.Size.Width - 5;
            }

            log.debug("selected form location: (X{0}, Y{1})", new object[] { x, y });

            loc.X = x;
            loc.Y = y;

            return loc;
        }

        public void Show()
        {
            try
            {
                // The name cache is filled lazily on the first Show, and a failure only produces a
                // warning.
                if (!cacheInitialized)
                {
                    try
                    {
                        speedDialForm.InitNamesCache();
                    }
                    catch (Exception e)
                    {
                        log.warning("Problem initializign cache name list: {0}", new object[] { e });
                    }

                    cacheInitialized = true;
                }


                Point loc = GetScreenPosition();

                int x = loc.X;
                int y = loc.Y;

                // The form is positioned before it is reset and shown, on every call.
                speedDialForm.Location = new Point(x, y);

                log.debug("reseting form");
                speedDialForm.reset();

                log.debug("about to call dialog Show()");
                // The form is hidden first and then shown again at the new location.
                speedDialForm.Visible = false;
                speedDialForm.Show();
                log.debug("call to dialog Show() successfully completed");
            }
            catch (Exception e)
            {
                // Errors are only logged, so the caller gets no signal that the form did not
                // appear.
                log.error("exception from ConnectToGlobal.Show() {0}", new object[] { e });
            }

        }

    }
}
