/*
 * Describes the add-in's ribbon group: it has a fixed label, a logo taken from the project
 * resources and a localized screentip. It inherits its lifecycle handling from its base class and
 * reports the ribbon-group feature id as its responsibility.
 */
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper
{
    public class PridaLorFusionGroupWrapper : AbstractLifecycleDependendRibbonControlWrapper
    {
        public PridaLorFusionGroupWrapper(string controlId)
            : base(controlId)
        {

        }

        protected override FEATUREIDS getResponsibility()
        {
            return FEATUREIDS.OUTLOOK_OLFOU_REQUIRE_RIBBONGROUP;
        }

        public override string getLabel()
        {
            return "PridaLor";
        }

        public override System.Drawing.Bitmap getImage()
        {
            return Properties.Resources.ElmerioRibbonLogo;
        }

        public override string getScreentip()
        {
            return AddinResources.PridaLorFusion_Open;
        }
    }
}
