namespace OCDIAG.Forms
{
    /// <summary>
    /// Drives the single status line shown to the user, holding one label and one icon at a time.
    /// </summary>
    public interface IStatusLineHandler
    {
        /// <summary>
        /// Sets the label
        /// </summary>
        /// <param name="label">The label value</param>
        void setStatusLabel(string label);

        /// <summary>
        /// Clears the label
        /// </summary>
        void clearStatusLabel();

        /// <summary>
        /// Sets the PridaLor logo as the status label icon 
        /// </summary>
        void setOCIcon();

        /// <summary>
        /// Sets the search icon as the status label icon 
        /// </summary>
        void setSearchIcon();
        }
}
