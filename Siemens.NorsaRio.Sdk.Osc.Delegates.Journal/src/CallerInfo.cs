/*
 * Holds a display name and a reference ID, set only in the constructor and read back unchanged
 * through the two getters.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Journal
{
    public class CallerInfo
    {
        #region Private Fields
        private string displayNameField;
        private string refIDField;
        #endregion Private Fields

        #region Public Constructors

        public CallerInfo(string displayName, string refID)
        {
            displayNameField = displayName;
            refIDField = refID;
        }

        #endregion Public Constructors

        #region Public Methods

        public string getDisplayName()
        {
            return displayNameField;
        }

        public string getRefID()
        {
            return refIDField;
        }

        /// <summary>
        /// Renders one XML-like line; display name Desk and ID 7 yield &lt;CallerInfo
        /// DisplayName="Desk" ReferenceID="7" /CallerInfo&gt; plus a newline, and a null value
        /// shows as an empty string through concatenation.
        /// </summary>
        public override string ToString()
        {
            return "<CallerInfo DisplayName=\"" + displayNameField + "\" ReferenceID=\"" + refIDField + "\" " +
            "/CallerInfo>\n";
        }

        #endregion Public Methods
    }
}
