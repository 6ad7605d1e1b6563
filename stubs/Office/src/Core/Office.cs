// Stand-in for Office core (Microsoft.Office.Core): ribbon, command bars, contact card, task pane docking.
using System.Collections;

namespace Microsoft.Office.Core
{
    public interface IRibbonExtensibility
    {
        string GetCustomUI(string RibbonID);
    }
    /// <summary>
    /// Only InvalidateControl is declared here; Office's IRibbonUI also has Invalidate, which
    /// redraws the whole ribbon.
    /// </summary>
    public interface IRibbonUI
    {
        void InvalidateControl(string ControlID);
    }
    public interface IRibbonControl
    {
        string Id { get; }
        /// <summary>The window (Explorer/Inspector) or contact card the control sits in.</summary>
        object Context { get; }
        string Tag { get; }
    }

    public enum MsoBarPosition
    {
        msoBarLeft = 0, msoBarTop = 1, msoBarRight = 2, msoBarBottom = 3, msoBarFloating = 4, msoBarPopup = 5, msoBarMenuBar = 6
    }
    /// <summary>
    /// This stub has only the button type; Office's MsoControlType also has others, such as
    /// msoControlPopup.
    /// </summary>
    public enum MsoControlType { msoControlButton = 1 }
    public interface CommandBars : IEnumerable
    {
        int Count { get; }
        /// <summary>1-based index or name.</summary>
        CommandBar this[object Index] { get; }
        /// <summary>
        /// Here all four arguments must be passed; in Office each of them is optional.
        /// </summary>
        CommandBar Add(object Name, object Position, object MenuBar, object Temporary);
    }
    public interface CommandBar
    {
        string Name { get; }
        MsoBarPosition Position { get; set; }
        bool Visible { get; set; }
        int RowIndex { get; set; }
        int Top { get; set; }
        int Left { get; set; }
        CommandBarControls Controls { get; }
        void Delete();
    }
    public interface CommandBarControls : IEnumerable
    {
        int Count { get; }
        CommandBarControl this[object Index] { get; }
        CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary);
    }
    public interface CommandBarControl
    {
        string Caption { get; set; }
        bool Enabled { get; set; }
        bool Visible { get; set; }
        string Tag { get; set; }
        void Delete(object Temporary = null);
    }
    public delegate void _CommandBarButtonEvents_ClickEventHandler(CommandBarButton Ctrl, ref bool CancelDefault);
    public interface CommandBarButton : CommandBarControl
    {
        event _CommandBarButtonEvents_ClickEventHandler Click;
    }

    public enum MsoContactCardAddressType
    {
        msoContactCardAddressTypeUnknown = 0, msoContactCardAddressTypeOutlook = 1, msoContactCardAddressTypeSMTP = 2,
        msoContactCardAddressTypeIM = 3
    }
    public interface IMsoContactCard
    {
        string Address { get; }
        MsoContactCardAddressType AddressType { get; }
    }

    public enum MsoCTPDockPosition
    {
        msoCTPDockPositionLeft = 0, msoCTPDockPositionTop = 1, msoCTPDockPositionRight = 2, msoCTPDockPositionBottom = 3,
        msoCTPDockPositionFloating = 4
    }
    public enum MsoCTPDockPositionRestrict
    {
        msoCTPDockPositionRestrictNone = 0, msoCTPDockPositionRestrictNoChange = 1, msoCTPDockPositionRestrictNoHorizontal = 2,
        msoCTPDockPositionRestrictNoVertical = 3
    }
}
