/*
 * Declares the calls that one ribbon control wrapper answers. These cover its initialization
 * state, the bound control and Outlook explorer, and drop-down items by index. They also cover
 * label, tips, image, and enabled, visible and pressed state, plus click, selection, change and
 * finish handlers.
 */
using System.Drawing;
using System.Resources;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper
{
    public interface IRibbonControlWrapper
    {
        bool is_initialized();
        bool initialize();
        void set_control(IRibbonControl control);

        void set_explorer(Microsoft.Office.Interop.Outlook.Explorer explorer);
        Microsoft.Office.Interop.Outlook.Explorer get_explorer();

        string get_text(IRibbonControl control);

        #region IRibbonDropDownWrapper
        int getItemCount();

        string getItemID(int iIndex);

        string getItemLabel(int iIndex);

        #endregion

        #region IRibbonDropDownWrapper
        int getSelectedItemIndex(IRibbonControl control);
        #endregion

        #region IRibbonControlWrapper
        bool isEnabled();

        bool isVisible();

        bool getShowImage();

        bool getShowLabel();

        string getLabel();

        string getSupertip();

        string getScreentip();

        string getDescription();

        Bitmap getImage();

        void onClick(IRibbonControl control);
        void onClickEx(IRibbonControl control);

        /// <summary>
        /// Matches the ribbon's toggle-button action callback, which passes the new pressed state
        /// alongside the control.
        /// </summary>
        void onClick(IRibbonControl control, bool isPressed);

        /// <summary>
        /// Matches the ribbon's drop-down action callback, which passes both the chosen item's ID
        /// and its index.
        /// </summary>
        void dropDownSelect(IRibbonControl control, string selectedId, int selectedIndex);

        bool isPressed(IRibbonControl control);

        void finished();

        void onChange(IRibbonControl control, string text);
        #endregion

        #region IRibbonEditBoxWrapper
        string getText(IRibbonControl control);

        #endregion
    }
}
