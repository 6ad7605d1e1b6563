namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Regions
{
    public partial class FusionRegion
    {
        /// <summary>
        /// Takes the explorer the region is shown in and follows its selection, once.
        /// </summary>
        private void InitializeExplorer()
        {
            explorer = ExplorerObj as Microsoft.Office.Interop.Outlook.Explorer;
            if (explorer != null && !bItemSelectionChangedRegistered)
            {
                ((Microsoft.Office.Interop.Outlook.ExplorerEvents_10_Event)explorer).SelectionChange += FusionRegion_ItemSelectionChanged;
                bItemSelectionChangedRegistered = true;
            }
        }
    }
}
