namespace Siemens.PridaLor.Fusion.Office2010.RibbonControls {
    /// <summary>
    /// A control that can render itself as ribbon markup through ToString.
    /// </summary>
    public interface IRibbonControl {
        /**
		 * Return the id of the ribbon control
		 * @return String
		 **/
        string getId();

        /**
		 * Return the ribbon control xml
		 * @return String
		 **/
        string ToString();
    }
}
