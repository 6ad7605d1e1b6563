/*
 * Models a self-closing `<menuSeparator id="..."/>` element; the tag, title and title callback
 * setters append attributes in call order before ToString closes it.
 */
using System;

namespace Siemens.PridaLor.Fusion.Office2010.RibbonControls {
    public class MenuSeparator : AbstractRibbonControl {
        public MenuSeparator(string id) : base(id) {
        }

        protected override String getType() {
            return "<menuSeparator" + Attributes.getId(this.id);
        }

        protected override String getString() {
            return this.ribbonControlXml.ToString()+"/>";
        }

        public void setTag(String tag) {
            ribbonControlXml.Append(Attributes.getTag(tag));
        }

        public void setTitle(String title) {
            // Title text is escaped by Attributes; the getTitle callback name is not.
            ribbonControlXml.Append(Attributes.getTitle(title));
        }

        public void setGetTitleCallback(String getTitleCallback) {
            ribbonControlXml.Append(Attributes.getTitleCallback(getTitleCallback));
        }
    }
}
