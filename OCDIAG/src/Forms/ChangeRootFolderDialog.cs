using System.Windows.Forms;

namespace OCDIAG.Forms
{
    /// <summary>
    /// Asks for the folder the trace files are to be written below.
    /// </summary>
    public class ChangeRootFolderDialog
    {
        private string selectedPath = null;

        /// <summary>
        /// Shows the folder dialog; true when the user chose a folder.
        /// </summary>
        public bool changeRootFolderForLogFiles()
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog())
            {
                dialog.Description = "Root folder for the trace files";
                dialog.ShowNewFolderButton = true;
                if (dialog.ShowDialog() == DialogResult.OK && !string.IsNullOrEmpty(dialog.SelectedPath))
                {
                    selectedPath = dialog.SelectedPath;
                    return true;
                }
            }
            return false;
        }

        public string getSelectedPath()
        {
            return selectedPath;
        }
    }
}
