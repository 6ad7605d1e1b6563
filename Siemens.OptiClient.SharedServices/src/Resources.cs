using System;
using System.Reflection;

using System.Drawing;
using System.Windows.Forms;
using System.Collections;

namespace Siemens.OptiClient.SharedServices
{
	/// <summary>
	/// Caches images loaded from this assembly's embedded resources, keyed by the exact name passed
	/// in.
	/// </summary>
	public class Resources
	{
	
		private static Hashtable images = new Hashtable();		// a hashtable that maps image names to their images

		// method to look up an image name and retrieve its image
		public static Bitmap GetImage(string fileName)
		{
			// Keys are case-sensitive, although the resource match below ignores case.
			if (images.ContainsKey(fileName))
			{
				return (Bitmap)images[fileName];
			}

			Assembly asm =Assembly.GetExecutingAssembly();
			String[] manifestResourceNames = asm.GetManifestResourceNames();
			foreach (string manifestResourceName in manifestResourceNames)
			{
				// The first resource whose name ends with fileName wins, so "Image.PNG" would also
				// match "PluginImage.png".
				if (manifestResourceName.ToUpper().EndsWith(fileName.ToUpper()))
				{
					try		// to retrieve the image from the EXE or DLL
					{
						Image image = Bitmap.FromStream(asm.GetManifestResourceStream(manifestResourceName));
						Bitmap bitmap = image as Bitmap;
						if (bitmap != null)
						{
							// Only successful loads are cached; a null result is looked up again
							// on the next call.
							images.Add(fileName, bitmap);
						}

						return bitmap;
					}
					catch
					{
						return null;
					}
				}
			}
			return null;
		}

	}
}
