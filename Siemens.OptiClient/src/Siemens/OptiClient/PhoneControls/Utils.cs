namespace Siemens.OptiClient.PhoneControls
{
  /// <summary>
  /// What the controls need to know of the UC server the client is logged on to; the provider
  /// that logs on tells its version.
  /// </summary>
  public sealed class Utils
  {
    public static Utils getInstance()
    {
      return s_instance;
    }

    /// <summary>
    /// The version of the UC server logged on to (e.g. 11.0); null while none is known.
    /// </summary>
    public System.Version ServerVersion { get; set; }

    public bool IsUCV11OrHigher()
    {
      return ServerVersion != null && ServerVersion.Major >= 11;
    }

    public bool IsWebClientV10R5FR3OrHigher()
    {
      return ServerVersion != null && ServerVersion >= new System.Version(10, 5, 3);
    }

    /// <summary>
    /// Lets the control be reached with the keyboard (tab key).
    /// </summary>
    public void EnableAccessibility(System.Windows.Forms.Control control)
    {
      control.TabStop = true;
    }

    /// <summary>
    /// The number of the softphone's first line; null when no line provider has one.
    /// </summary>
    public string GetSoftphoneNumber()
    {
      foreach (Siemens.Communication.IServiceProvider provider in Siemens.Communication.ServiceProviderManager.ServiceProvider)
      {
        Siemens.Communication.Line[] lines = provider.LineManager.Lines;
        if (lines.Length > 0)
          return lines[0].UserId;
      }
      return null;
    }

    /// <summary>
    /// True for a dialable number: digits with an optional leading "+" and separators ( -()/.).
    /// </summary>
    public bool IsPhoneNumber(string sText)
    {
      return !string.IsNullOrEmpty(sText) && System.Text.RegularExpressions.Regex.IsMatch(sText.Trim(), @"^\+?[0-9 \-()/.]*[0-9][0-9 \-()/.]*$");
    }

    /// <summary>
    /// Moves the form back into the working area of its screen.
    /// </summary>
    public void fixFormLocation(System.Windows.Forms.Form form, bool bKeepBottom)
    {
      System.Drawing.Rectangle area = System.Windows.Forms.Screen.FromControl(form).WorkingArea;
      int x = System.Math.Max(area.Left, System.Math.Min(form.Left, area.Right - form.Width));
      int y = System.Math.Max(area.Top, System.Math.Min(form.Top, area.Bottom - form.Height));
      form.Location = new System.Drawing.Point(x, y);
    }

    private static readonly Utils s_instance = new Utils();
  }
}
