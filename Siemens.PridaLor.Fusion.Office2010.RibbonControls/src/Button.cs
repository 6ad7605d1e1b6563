/*
 * Models a ribbon button whose markup is a self-closing `<button id="..." .../>` element. The base
 * constructor writes the opening tag with the id. Each constructor overload then appends a fixed
 * set of attributes, and every setter appends one more attribute through Attributes, in call
 * order. Nothing is deduplicated, so setting the same property twice writes the attribute twice.
 * ToString closes the element on the fly, so setters called after ToString still show up in the
 * next call.
 */
using System;
using PridaLor.Logger;

namespace Siemens.PridaLor.Fusion.Office2010.RibbonControls {
    public class Button : AbstractRibbonControl {
        /// <summary>
        /// Without an image only the id is written; every other attribute must come from the
        /// setters.
        /// </summary>
        public Button(string id, string msoImage = null) : base(id) {
            if (msoImage != null) {
                setImageMso(msoImage);
            }
        }

        /// <summary>
        /// Callback-driven variant: enabled, visible, screentip, supertip and image are resolved at
        /// runtime through the named callbacks, while label and tag are fixed.
        /// </summary>
        public Button(String id, String label, String tag, String getEnabled, String getVisible, String getScreentip, String getSupertip, String onAction, String getImage, String msoImage = null) : base(id) {
            setLabel(label);
            setTag(tag);
            setGetEnabledCallback(getEnabled);
            setGetVisibleCallback(getVisible);
            setGetScreentipCallback(getScreentip);
            setGetSupertipCallback(getSupertip);
            setOnActionCallback(onAction);
            // Only one image source is written: a non-null msoImage wins and the getImage callback
            // name is then dropped.
            if (msoImage == null) {
                setGetImageCallback(getImage);
            } else {
                setImageMso(msoImage);
            }
        }

        /// <summary>
        /// Fixed enabled and visible flags; onAction is written after the image attribute, which
        /// only changes attribute order.
        /// </summary>
        public Button(String id, String label, bool enabled, bool visible, String getImage, String onAction, String msoImage = null) : base(id) {
            setLabel(label);
            setEnabled(enabled);
            setVisible(visible);
            if (msoImage == null) {
                setGetImageCallback(getImage);
            } else {
                setImageMso(msoImage);
            }
            setOnActionCallback(onAction);
        }

        public Button(String id, String label, String tag, bool enabled, bool visible, String getImage, String onAction, String msoImage = null) : base(id) {
            setLabel(label);
            setTag(tag);
            setEnabled(enabled);
            setVisible(visible);
            if (msoImage == null) {
                setGetImageCallback(getImage);
            } else {
                setImageMso(msoImage);
            }
            setOnActionCallback(onAction);
        }

        /// <summary>
        /// Like the fixed-flag overloads, but the label comes from a getLabel callback and no
        /// static label is written.
        /// </summary>
        public Button(String id, String tag, bool enabled, bool visible, String getLabel, String getImage, String onAction, String msoImage = null) : base(id) {
            setTag(tag);
            setEnabled(enabled);
            setVisible(visible);
            setGetLabelCallback(getLabel);
            if (msoImage == null) {
                setGetImageCallback(getImage);
            } else {
                setImageMso(msoImage);
            }
            setOnActionCallback(onAction);
        }

        /// <summary>
        /// Attributes escapes the static screentip and supertip; tag, image and callback names are
        /// written as given.
        /// </summary>
        public Button(string id, string label, string tag, bool enabled, bool visible, string screentip, string supertip, string getImage, string onAction, string msoImage = null) : base(id) {
            setLabel(label);
            setTag(tag);
            setEnabled(enabled);
            setVisible(visible);
            setScreentip(screentip);
            setSupertip(supertip);
            if (msoImage == null) {
                setGetImageCallback(getImage);
            } else {
                setImageMso(msoImage);
            }

            setOnActionCallback(onAction);
        }

        protected override String getType() {
            // Leaves the tag open so later attributes can follow; the base constructor calls this
            // after id is set.
            return "<button" + Attributes.getId(this.id);
        }

        protected override String getString() {
            // Builds the result without changing the builder, so ToString can be called
            // repeatedly; for example id "b1" with label "Save" gives `<button id="b1"
            // label="Save"/>`.
            return this.ribbonControlXml.ToString()+"/>";
        }

        public void setDescription(String description) {
            ribbonControlXml.Append(Attributes.getDescription(description));
        }

        public void setEnabled(bool enabled) {
            // bool.ToString() gives "True" or "False"; ToLower turns it into lowercase "true" or
            // "false".
            ribbonControlXml.Append(Attributes.getEnabled(enabled.ToString().ToLower()));
        }

        public void setImage(String image) {
            ribbonControlXml.Append(Attributes.getImage(image));
        }

        public void setImageMso(String image) {
            ribbonControlXml.Append(Attributes.getImageMso(image));
        }

        public void setKeytip(String keytip) {
            ribbonControlXml.Append(Attributes.getKeytip(keytip));
        }

        public void setLabel(String label) {
            ribbonControlXml.Append(Attributes.getLabel(label));
        }

        public void setScreentip(String screentip) {
            ribbonControlXml.Append(Attributes.getScreentip(screentip));
        }

        public void setShowImage(bool showImage) {
            ribbonControlXml.Append(Attributes.getShowImage(showImage.ToString().ToLower()));
        }

        public void setShowLabel(bool showLabel) {
            ribbonControlXml.Append(Attributes.getShowLabel(showLabel.ToString().ToLower()));
        }
        
        public void setSupertip(String supertip) {
            ribbonControlXml.Append(Attributes.getSupertip(supertip));
        }

        public void setTag(String tag) {
            ribbonControlXml.Append(Attributes.getTag(tag));
        }

        public void setVisible(bool visible) {
            ribbonControlXml.Append(Attributes.getVisible(visible.ToString().ToLower()));
        }

        /// <summary>
        /// Callback setters write only the method name; resolving it is left to whatever loads the
        /// markup.
        /// </summary>
        public void setGetDescriptionCallback(String getDescriptionCallback) {
            ribbonControlXml.Append(Attributes.getDescriptionCallback(getDescriptionCallback));
        }

        public void setGetEnabledCallback(String getEnabledCallback) {
            ribbonControlXml.Append(Attributes.getEnabledCallback(getEnabledCallback));
        }

        public void setGetImageCallback(String getImageCallback) {
            ribbonControlXml.Append(Attributes.getImageCallback(getImageCallback));
        }

        public void setGetKeytipCallback(String getKeytipCallback) {
            ribbonControlXml.Append(Attributes.getKeytipCallback(getKeytipCallback));
        }

        public void setGetLabelCallback(String getLabelCallback) {
            ribbonControlXml.Append(Attributes.getLabelCallback(getLabelCallback));
        }

        public void setGetScreentipCallback(String getScreentipCallback) {
            ribbonControlXml.Append(Attributes.getScreentipCallback(getScreentipCallback));
        }

        public void setGetShowImageCallback(String getShowImageCallback) {
            ribbonControlXml.Append(Attributes.getShowImageCallback(getShowImageCallback));
        }

        public void setGetShowLabelCallback(String getShowLabelCallback) {
            ribbonControlXml.Append(Attributes.getShowLabelCallback(getShowLabelCallback));
        }

        public void setGetSupertipCallback(String getSupertipCallback) {
            ribbonControlXml.Append(Attributes.getSupertipCallback(getSupertipCallback));
        }

        public void setOnActionCallback(String onActionCallback) {
            // onAction holds the name of the method invoked when the button is clicked.
            ribbonControlXml.Append(Attributes.getOnActionCallback(onActionCallback));
        }
        
        public void setGetVisibleCallback(String getVisibleCallback) {
            ribbonControlXml.Append(Attributes.getVisibleCallback(getVisibleCallback));
        }
                
    }
}
