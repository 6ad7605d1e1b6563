using System.Windows.Forms;

namespace OCDIAG.Forms.Override
{
    /// <summary>
    /// ComboBox for a trace level: a fixed list the user picks from, no free text.
    /// </summary>
    public class LevelComboBox : ComboBox
    {
        public LevelComboBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
        }

        /// <summary>
        /// Replaces the offered levels.
        /// </summary>
        public void setLevels(params string[] levels)
        {
            Items.Clear();
            Items.AddRange(levels);
        }

        /// <summary>
        /// Selects the item equal to level without regard to case; an unknown level selects
        /// nothing.
        /// </summary>
        public void showLevel(string level)
        {
            SelectedIndex = -1;
            if (level == null)
            {
                return;
            }
            for (int i = 0; i < Items.Count; i++)
            {
                if (string.Equals((string)Items[i], level, System.StringComparison.OrdinalIgnoreCase))
                {
                    SelectedIndex = i;
                    return;
                }
            }
        }
    }
}
