/*
 * Loads a system icon resource at a requested pixel size through the Win32 LoadImage call and
 * turns it into a managed Bitmap. Both Shield overloads end up in the width and height version,
 * which returns null when the icon cannot be loaded.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Runtime.InteropServices;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common
{
    public class SystemImages
    {
        [DllImport("user32.dll", EntryPoint = "LoadImage")]
        private static extern IntPtr LoadImage(IntPtr hinst,
           string lpszName, uint uType, int cxDesired, int cyDesired,
           uint fuLoad);

        public static Bitmap Shield(Size size)
        {
            // Splits the Size into width and height and hands them to the other overload.
            return SystemImages.Shield(size.Width, size.Height);
        }

        public static Bitmap Shield(int width, int height)
        {
            // Retrieve handle to standard shield icon.
            IntPtr iconHandle = LoadImage(IntPtr.Zero, "#106",
                (uint)1, width, height, (uint)0);

            // If the handle is bad, return null.
            if (iconHandle == IntPtr.Zero)
                return null;

            Bitmap shieldBitmap = null;
            
            // Create an Icon from this handle and extract the Bitmap.
            using (Icon shieldIcon = System.Drawing.Icon.FromHandle(iconHandle))
            {
                // The icon is painted into a new bitmap of the same size, so the result does not
                // depend on the icon object disposed below. The caller owns the returned Bitmap.
                shieldBitmap = new Bitmap(width, height);
                using (System.Drawing.Graphics gr = Graphics.FromImage(shieldBitmap))
                {
                    gr.DrawIcon(shieldIcon, new Rectangle(0, 0, width, height));
                }
            }

            return shieldBitmap;
        }
    }
}
