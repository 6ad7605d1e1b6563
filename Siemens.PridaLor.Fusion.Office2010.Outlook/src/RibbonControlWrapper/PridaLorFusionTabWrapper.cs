/*
 * Wraps the add-in's ribbon tab: it reports the cross-platform tab feature and takes its label
 * from AddinResources. It derives from AbstractRibbonControlWrapper rather than the
 * lifecycle-dependent base the buttons use.
 */
using PridaLor.Logger;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper
{
    public class PridaLorFusionTabWrapper : AbstractRibbonControlWrapper
    {
        protected static LogDispatcher log = LogDispatcher.Instance;

        public PridaLorFusionTabWrapper(string controlId)
            : base(controlId)
        {
        }

        protected override FEATUREIDS getResponsibility()
        {
            return FEATUREIDS.CROSS_PLATFORM_TAB;
        }

        public override string getLabel()
        {
            return AddinResources.PridaLorFusion;
        }
    }
}
