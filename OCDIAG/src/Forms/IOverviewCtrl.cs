namespace OCDIAG.Forms
{
    /// <summary>
    /// Controller that brings the overview screen into view on request.
    /// </summary>
    internal interface IOverviewCtrl
    {
        /// <summary>
        /// Method showing the overview ui.
        /// </summary>
        void showOverview();
    }
}
