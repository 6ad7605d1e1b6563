namespace Siemens.OptiClient.Plugins
{
  using System;
  using System.Drawing;

  /// <summary>
  /// Describes a plug-in to the user (name, description, picture); plug-ins with a higher
  /// priority are started first.
  /// </summary>
  [AttributeUsage(AttributeTargets.Class)]
  public abstract class PluginDescriptionAttribute : Attribute
  {
    public string Name { get; set; }

    public string Description { get; set; }

    public Image Image { get; set; }

    /// <summary>
    /// The plug-in's picture.
    /// </summary>
    protected virtual Image GetImage()
    {
      return Image;
    }

    public virtual int Priority
    {
      get { return 0; }
    }
  }
}
