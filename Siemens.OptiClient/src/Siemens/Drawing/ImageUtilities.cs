namespace Siemens.Drawing
{
  using System.Drawing;
  using System.IO;

  /// <summary>
  /// Pictures from and to the forms the servers send.
  /// </summary>
  public static class ImageUtilities
  {
    /// <summary>
    /// The picture the bytes hold (PNG, JPEG, BMP, ...); null when they hold none.
    /// </summary>
    public static Bitmap ByteArrayToBitmap(byte[] abPicture)
    {
      if (abPicture == null || abPicture.Length == 0)
        return null;
      try
      {
        using (MemoryStream stream = new MemoryStream(abPicture))
          return new Bitmap(Image.FromStream(stream));
      }
      catch (System.ArgumentException)
      {
        return null;
      }
    }
  }
}
