/*
 * Marks a class as a plugin for the host framework and supplies its display data. The constructor
 * looks up a name and a description under the "PluginIntegration" section and loads a toolbar
 * image by resource key. GetImage reloads that same image on request, and Priority returns -1 to
 * order this controller against the others.
 */
using Siemens.OptiClient.Forms;
using Siemens.OptiClient.Plugins;
using Siemens.Runtime;



namespace Elmerio.OptiClient.PluginIntegration {

  /// <summary>
  /// PluginIntegration description attribute
  /// </summary>
  [System.AttributeUsage(System.AttributeTargets.Class)]
  public class PluginIntegrationDescriptionAttribute : PluginDescriptionAttribute {

    /// <summary>
    /// Constructor for PluginIntegrationDescriptionAttribute.
    /// </summary>
    public PluginIntegrationDescriptionAttribute() {
      Name = Lng.GetString("PluginIntegration", "Name", "Plugin Integration Controller");
      Description = Lng.GetString("PluginIntegration", "Description", "A toolbar controller for Plugin Integration.");
      Image = OptiClientSchema.LoadImage(@"Refresh.OfficePhoneToolbar_en_24x24_32");
    }

    /// <summary>
    /// Loads the same resource key as the constructor, so the image returned here matches the one
    /// already assigned to Image.
    /// </summary>
    protected override System.Drawing.Image GetImage() {
      return OptiClientSchema.LoadImage(@"Refresh.OfficePhoneToolbar_en_24x24_32");
    }

    /// <summary>
    /// priority compared to other controllers
    /// </summary>
    public override int Priority
    {
      get
      {
        return -1; // lower priority
      }
    }
  }
}
