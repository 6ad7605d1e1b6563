/*
 * Builds the XML attribute fragments that ribbon controls append to their markup. Each method
 * returns one attribute with a leading space, in the form name="value", so results can be joined
 * straight after an element name or a previous attribute; for example getId("b1") gives `
 * id="b1"`. Only the text attributes description, label, screentip, supertip and title pass their
 * value through SecurityElement.Escape; every other value, including callback names, is inserted
 * unchanged. The callback variants map to the get-prefixed attribute names, except onAction.
 */
using System;

namespace Siemens.PridaLor.Fusion.Office2010.RibbonControls
{
    class Attributes
    {
        internal static String getCenterVertically(string centerVertically)
        {
            return " centerVertically=\""+centerVertically+"\"";
        }
        internal static String getDescription(string description)
        {
            // Escape replaces <, >, &, " and ' with entity references, so "A & B" becomes `
            // description="A &amp; B"`.
            return " description=\"" + System.Security.SecurityElement.Escape(description) + "\"";
        }
        internal static String getEnabled(string enabled)
        {
            // Takes the value already as text; the controls pass bool.ToString().ToLower() so it
            // reads "true" or "false".
            return " enabled=\"" + enabled + "\"";
        }
        internal static String getId(string id)
        {
            // A null id yields ` id=""` because string concatenation treats null as empty.
            return " id=\"" + id + "\"";
        }
        internal static String getIdMso(string idMso)
        {
            return " idMso=\"" + idMso + "\"";
        }
        internal static String getImage(string image)
        {
            return " image=\"" + image + "\"";
        }
        internal static String getImageMso(string image)
        {
            // The parameter is named image but is written as the imageMso attribute; Button
            // chooses between this and the getImage callback.
            return " imageMso=\"" + image + "\"";
        }
        internal static String getItemSize(string itemSize)
        {
            return " itemSize=\"" + itemSize + "\"";
        }
        internal static String getLabel(string label)
        {
            return " label=\"" + System.Security.SecurityElement.Escape(label) + "\"";
        }
        internal static string getKeytip(string keytip)
        {
            return " keytip=\"" + keytip + "\"";
        }
        internal static string getScreentip(string screentip)
        {
            return " screentip=\"" + System.Security.SecurityElement.Escape(screentip) + "\"";
        }
        internal static string getShowImage(string showImage)
        {
            return " showImage=\"" + showImage + "\"";
        }
        internal static string getSize(string size)
        {
            return " size=\"" + size + "\"";
        }
        internal static string getShowLabel(string showLabel)
        {
            return " showLabel=\"" + showLabel + "\"";
        }
        internal static string getSupertip(string supertip)
        {
            return " supertip=\"" + System.Security.SecurityElement.Escape(supertip) + "\"";
        }
        internal static string getTag(string tag)
        {
            // keytip is not escaped, unlike the screentip and supertip around it.
            return " tag=\"" + tag + "\"";
        }
        internal static string getTitle(string title)
        {
            return " title=\"" + System.Security.SecurityElement.Escape(title) + "\"";
        }
        internal static string getVisible(string visible)
        {
            return " visible=\"" + visible + "\"";
        }
        internal static string getDescriptionCallback(string getDescriptionCallback)
        {
            // Callback methods write a method name under the get-prefixed attribute, so
            // getDescriptionCallback("OnDesc") gives ` getDescription="OnDesc"`.
            return " getDescription=\"" + getDescriptionCallback + "\"";
        }
        internal static String getEnabledCallback(string getEnabledCallback)
        {
            return " getEnabled=\"" + getEnabledCallback + "\"";
        }
        internal static String getImageCallback(string getImageCallback)
        {
            return " getImage=\"" + getImageCallback + "\"";
        }
        internal static string getKeytipCallback(string getKeytipCallback)
        {
            return " getKeytip=\"" + getKeytipCallback + "\"";
        }
        internal static String getLabelCallback(string getLabelCallback)
        {
            return " getLabel=\"" + getLabelCallback + "\"";
        }
        internal static String getPressedCallback(string getPressedCallback)
        {
            return " getPressed=\"" + getPressedCallback + "\"";
        }
        internal static string getScreentipCallback(string getScreentipCallback)
        {
            return " getScreentip=\"" + getScreentipCallback + "\"";
        }
        internal static string getShowImageCallback(string getShowImageCallback)
        {
            return " getShowImage=\"" + getShowImageCallback + "\"";
        }
        internal static string getShowLabelCallback(string getShowLabelCallback)
        {
            return " getShowLabel=\"" + getShowLabelCallback + "\"";
        }
        internal static string getSizeCallback(string getSizeCallback)
        {
            return " getSize=\"" + getSizeCallback + "\"";
        }
        internal static string getSupertipCallback(string getSupertipCallback)
        {
            return " getSupertip=\"" + getSupertipCallback + "\"";
        }
        internal static string getOnActionCallback(string onActionCallback)
        {
            // The one callback without a get prefix: the value goes into onAction.
            return " onAction=\"" + onActionCallback + "\"";
        }
        internal static string getTitleCallback(string getTitleCallback)
        {
            return " getTitle=\"" + getTitleCallback + "\"";
        }
        internal static string getVisibleCallback(string getVisibleCallback)
        {
            return " getVisible=\"" + getVisibleCallback + "\"";
        }
        internal static string getContentCallback(string getContentCallback)
        {
            return " getContent=\"" + getContentCallback + "\"";
        }
    }
}
