/*
 * Builds a `<menu>` element whose start tag stays open until the first child is added. Attribute
 * setters append to the same builder as the child markup, so they must be called before the first
 * add; after it they would land between children. add closes the start tag once, optionally
 * writing the id, then appends each child's ToString. getString closes the start tag itself only
 * when no child was added, and always appends </menu>.
 */
using System;

namespace Siemens.PridaLor.Fusion.Office2010.RibbonControls {
    /// <summary>
    /// Ribbon Control menu.
    /// 
    /// This class implements a menu, which shall be displayed as part of the context sensitiv ribbon.
    /// </summary>
    public class Menu : AbstractRibbonControlContainer {
        /// <summary>
        /// Number of children appended; zero means the start tag is still open in the builder.
        /// </summary>
        public int ItemCount { get; private set; }

        /// <summary>
        /// Read only while ItemCount is zero, so it must be set before the first add to have any
        /// effect.
        /// </summary>
        public bool AddId { get; set; }

        public Menu(string id) : base(id) {
            AddId = false;
            ItemCount = 0;
        }

        protected override String getType() {
            // Carries the customui namespace but no id; the id is written later and only when
            // AddId is set.
            return "<menu " + "xmlns=\"http://schemas.microsoft.com/office/2009/07/customui\" ";
        }

        protected override String getString() {
            String retVal = ribbonControlXml.ToString();
            // Empty menu: the start tag is closed only in the returned string, so the builder
            // stays open for a later add. Example: Menu("m1") with AddId true and no children
            // returns `<menu xmlns="..."  id="m1" >` followed by `</menu>`.
            if (ItemCount == 0) {
                if (AddId) {
                    retVal += string.Format(" id=\"{0}\" ", id);
                }
                retVal += ">";
            }
            retVal += "</menu>";
            return retVal;
        }

        /**
		 * Add a sub ribbon control to menu
		 * @param ribbonControl ribbon control
		 **/
        public override void @add(IRibbonControl ribbonControl) {
            if (ItemCount == 0) {
                if (AddId) {
                    // The id is written here rather than in getType, so AddId can still be
                    // switched after construction.
                    ribbonControlXml.AppendFormat(" id=\"{0}\" ", id);
                }
                ribbonControlXml.Append(">");
            }
            // The child's markup is captured as a string now; changes made to the child after add
            // are not reflected.
            _ = ribbonControlXml.Append(ribbonControl.ToString());
            ItemCount++;
        }

        public void setDescription(string description) {
            _ = ribbonControlXml.Append(Attributes.getDescription(description));
        }

        public void setEnabled(bool enabled) {
            // Lowercased so the attribute reads "true" or "false".
            _ = ribbonControlXml.Append(Attributes.getEnabled(enabled.ToString().ToLower()));
        }

        public void setImage(string image) {
            _ = ribbonControlXml.Append(Attributes.getImage(image));
        }

        public void setItemSize(string itemSize) {
            // itemSize is written as given, with no check against allowed sizes.
            _ = ribbonControlXml.Append(Attributes.getItemSize(itemSize));
        }

        public void setKeytip(string keytip) {
            _ = ribbonControlXml.Append(Attributes.getKeytip(keytip));
        }

        public void setLabel(string label) {
            _ = ribbonControlXml.Append(Attributes.getLabel(label));
        }

        public void setScreentip(string screentip) {
            _ = ribbonControlXml.Append(Attributes.getScreentip(screentip));
        }

        public void setShowImage(bool showImage) {
            _ = ribbonControlXml.Append(Attributes.getShowImage(showImage.ToString().ToLower()));
        }

        public void setShowLabel(bool showLabel) {
            _ = ribbonControlXml.Append(Attributes.getShowLabel(showLabel.ToString().ToLower()));
        }
        
        public void setSupertip(string supertip) {
            _ = ribbonControlXml.Append(Attributes.getSupertip(supertip));
        }

        public void setTag(string tag) {
            _ = ribbonControlXml.Append(Attributes.getTag(tag));
        }
                
        public void setVisible(bool visible) {
            _ = ribbonControlXml.Append(Attributes.getVisible(visible.ToString().ToLower()));
        }

        public void setGetDescriptionCallback(string getDescriptionCallback) {
            _ = ribbonControlXml.Append(Attributes.getDescriptionCallback(getDescriptionCallback));
        }

        public void setGetEnabledCallback(string getEnabledCallback) {
            _ = ribbonControlXml.Append(Attributes.getEnabledCallback(getEnabledCallback));
        }

        public void setGetImageCallback(string getImageCallback) {
            _ = ribbonControlXml.Append(Attributes.getImageCallback(getImageCallback));
        }

        public void setGetKeytipCallback(string getKeytipCallback) {
            _ = ribbonControlXml.Append(Attributes.getKeytipCallback(getKeytipCallback));
        }

        public void setGetLabelCallback(string getLabelCallback) {
            _ = ribbonControlXml.Append(Attributes.getLabelCallback(getLabelCallback));
        }

        public void setGetScreentipCallback(string getScreentipCallback) {
            _ = ribbonControlXml.Append(Attributes.getScreentipCallback(getScreentipCallback));
        }

        public void setGetShowImageCallback(string getShowImageCallback) {
            _ = ribbonControlXml.Append(Attributes.getShowImageCallback(getShowImageCallback));
        }

        public void setGetShowLabelCallback(string getShowLabelCallback) {
            _ = ribbonControlXml.Append(Attributes.getShowLabelCallback(getShowLabelCallback));
        }

        public void setGetSupertipCallback(string getSupertipCallback) {
            _ = ribbonControlXml.Append(Attributes.getSupertipCallback(getSupertipCallback));
        }

        public void setGetVisibleCallback(string getVisibleCallback) {
            _ = ribbonControlXml.Append(Attributes.getVisibleCallback(getVisibleCallback));
        }
    }
}
