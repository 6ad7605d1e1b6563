using System;
using System.ComponentModel;
using System.IO;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Provider;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Conference;
using Siemens.NorsaRio.Sdk.Osc.UI.ConferenceSettings;
using PridaLor.Logger;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools
{
  public class Util
  {
      public static System.Globalization.CultureInfo ThisAddinCulture { get; set; }

      private static void recursivelyApplyResources(System.ComponentModel.ComponentResourceManager resources, System.Windows.Forms.Control.ControlCollection controls, System.Globalization.CultureInfo culture)
      {
          if (controls == null || controls.Count == 0)
              return;

          foreach (System.Windows.Forms.Control control in controls)
          {
              // Null entries are skipped so one gap does not stop the walk.
              if (control == null)
                  continue;

              // Each control is looked up by its Name, so a renamed control no longer matches its
              // stored resources.
              resources.ApplyResources(control, control.Name, culture);
              recursivelyApplyResources(resources, control.Controls, culture);
          }
      }

      public static void ResetControlToCulture(Control control, CultureInfo culture)
      {
          LogDispatcher log = LogDispatcher.Instance;
          try
          {
              // The resources are read for the control's runtime type, so a subclass uses its own
              // resource file.
              System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(control.GetType());

              //fill the resources for form before any controls
              resources.ApplyResources(control, "$this", culture);

              //iterate down the subcontrols
              recursivelyApplyResources(resources, control.Controls, culture);
          }
          catch (Exception e)
          {
              // Failures are logged and swallowed, so a form may be left partly translated.
              log.warning("failed to apply resources to control {0}. Exception: {1}", control, e);
          }
      }

      /// <summary>
      /// A method to compare the window handle of two objects
      /// </summary>
      /// <param name="o1"></param>
      /// <param name="o2"></param>
      /// <returns></returns>
      public static bool WindowHandleEquals(object o1, object o2)
      {
          // quick check
          if (o1 == null || o2 == null)
              return false;

          // Objects that are not COM windows, such as plain managed objects, never compare equal.
          IOleWindow window1 = o1 as IOleWindow;
          if (window1 == null)
              return false;

          IOleWindow window2 = o2 as IOleWindow;
          if (window2 == null)
              return false;

          IntPtr handle1, handle2;
          window1.GetWindow(out handle1);
          window2.GetWindow(out handle2);

          // Two objects are equal when they are backed by the same native window, even if the
          // objects differ.
          return handle1 == handle2;
      }

      /// <summary>
      /// A method to get window handle
      /// </summary>
      /// <param name="window"></param>
      /// <returns></returns>
      public static IntPtr GetWindowHandle(object window)
      {
          IOleWindow oleWindow = window as IOleWindow;
          // IntPtr.Zero is returned for objects that do not expose IOleWindow.
          if (oleWindow == null)
              return IntPtr.Zero;

          IntPtr handle;
          oleWindow.GetWindow(out handle);

          return handle;
      }

      public static string HelpFilePath
      {
          get
          {
              string helpFileName = "PridaLorFusionForMsOutlookHelp.en.pdf";
              // 1031 is the German (Germany) locale and 7 is neutral German. Every other culture
              // gets the English help file.
              if (Resources.AddinResources.Culture.LCID == 1031 || Resources.AddinResources.Culture.LCID == 7)
              {
                  helpFileName = "PridaLorFusionForMsOutlookHelp.de.pdf";
              }

              // The path is built without checking that the file exists.
              return Path.Combine(Registry.getAddInInstallPath(), "Help", helpFileName);
          }
      }

      /// <summary>
      /// check if a rectangle is on any of the screens
      /// </summary>
      /// <param name="rectangle"></param>
      /// <returns></returns>
      public static bool IsOnScreen(Rectangle rectangle)
      {
          foreach (Screen screen in Screen.AllScreens)
          {
              // The rectangle must fit wholly inside a single screen. A rectangle spanning two
              // screens returns false.
              if (screen.WorkingArea.Contains(rectangle))
                  return true;
          }
          return false;
      }

      /// <summary>
      /// check is a form is with its full region on any of the screens 
      /// </summary>
      /// <param name="form"></param>
      /// <returns></returns>
      public static bool IsOnScreen(Form form)
      {
          return IsOnScreen(form.Left, form.Top, form.Width, form.Height);
      }

      /// <summary>
      /// check if a area is on any of the screens
      /// </summary>
      /// <param name="x"></param>
      /// <param name="y"></param>
      /// <param name="width"></param>
      /// <param name="height"></param>
      /// <returns></returns>
      public static bool IsOnScreen(int x, int y, int width, int height)
      {
          return IsOnScreen(new Rectangle(x, y, width, height));
      }

      /// <summary>
      /// move a form to visible area if it's out of the screens
      /// Bug 7 - Self Quality Check has discovered that on some computer, the state message area can not be seen in according to the desktop graphical area.
      /// The form should be moved to the edge of the screens in such condition.
      /// </summary>
      /// <param name="form"></param>
      public static void AdjustFormPositionInsideScreen(Form form)
      {
          var Screens = Screen.AllScreens;
          Rectangle formBound = new Rectangle(form.Left, form.Top, form.Width, form.Height);

          foreach (var screen in Screens)
          {
              // Only the screen whose working area holds the form's top-left corner is used, so a
              // form whose corner lies outside every screen is left where it is.
              if (screen.WorkingArea.Contains(form.Left, form.Top))
              {
                  if (screen.WorkingArea.Contains(formBound))
                  {
                      //form is in the screen, just return
                      return;
                  }
                  else
                  {
                      // calculate the new position to be
                      int NewBottom = form.Left + form.Width;
                      int NewBuddom = form.Top + form.Height;
                      int screenR = screen.WorkingArea.X + screen.WorkingArea.Width;
                      int screenB = screen.WorkingArea.Y + screen.WorkingArea.Height;
                      // Example: a working area with X=0 and Width=1920, and a form with Left=1500
                      // and Width=600. The right edge is 2100, which is past 1920, so NewBottom
                      // becomes 1920-600=1320 and the right edge lands on the screen edge.
                      if (NewBottom > screenR)
                      {
                          NewBottom = screenR - form.Width;
                      }
                      else
                      {
                          NewBottom = form.Left;
                      }
                      // The same rule applies vertically: if the bottom edge passes screenB, the
                      // form is pulled up so its bottom meets it. Otherwise the top stays as it
                      // is.
                      if (NewBuddom > screenB)
                      {
                          NewBuddom = screenB - form.Height;
                      }
                      else
                      {
                          NewBuddom = form.Top;
                      }
                      // The new position is set even when the form is larger than the working
                      // area. The left or top edge then goes beyond the screen start.
                      form.SetDesktopLocation(NewBottom, NewBuddom);
                  }
              }
          }
      }
  }
}
