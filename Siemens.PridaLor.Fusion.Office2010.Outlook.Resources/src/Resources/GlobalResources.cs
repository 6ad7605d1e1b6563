namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Resources
{
    /// <summary>
    /// The product's name and file version, from the add-in resources.
    /// </summary>
    public class GlobalResources
    {
        public static string ProductName
        {
            get { return AddinResources.ResourceManager.GetString("ProductName", AddinResources.Culture); }
        }

        public static string ProductFileVersion
        {
            get { return AddinResources.ResourceManager.GetString("ProductFileVersion", AddinResources.Culture); }
        }
    }
}
