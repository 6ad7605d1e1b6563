namespace Siemens.PridaLor.Fusion.Office2010.RibbonControls {
    /// <summary>
    /// Interface for ribbon control container.
    /// </summary>
    public interface IRibbonControlContainer {
        /// <summary>
        /// Appends a child control's markup to this container.
        /// </summary>
        void @add(IRibbonControl ribbonControl);
    }
}
