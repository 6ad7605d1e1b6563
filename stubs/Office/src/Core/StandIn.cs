// Stand-in for Office core (Microsoft.Office.Core): in-memory command bars, ribbon controls, ribbon UI and contact cards.
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Outlook.StandIn;

namespace Microsoft.Office.Core.StandIn
{
    public class OfficeCommandBars : ComList<CommandBar>, CommandBars
    {
        public OfficeCommandBars() : base(b => b.Name) { }
        CommandBar CommandBars.this[object Index] => Get(Index);

        /// <summary>Adds a toolbar (floating unless Position says otherwise); it starts hidden.</summary>
        public CommandBar Add(object Name, object Position, object MenuBar, object Temporary)
        {
            var bar = new OfficeCommandBar(this, Name as string ?? "Custom " + (Count + 1), Position is MsoBarPosition p ? p : MsoBarPosition.msoBarFloating);
            Add(bar);
            return bar;
        }
    }

    public class OfficeCommandBar : CommandBar
    {
        readonly OfficeCommandBars owner;
        internal OfficeCommandBar(OfficeCommandBars owner, string name, MsoBarPosition position)
        {
            this.owner = owner;
            Name = name;
            Position = position;
        }
        public string Name { get; }
        public MsoBarPosition Position { get; set; }
        public bool Visible { get; set; }
        public int RowIndex { get; set; }
        public int Top { get; set; }
        public int Left { get; set; }
        public CommandBarControls Controls { get; } = new OfficeCommandBarControls();
        public void Delete() => owner.Remove(this);
    }

    public class OfficeCommandBarControls : ComList<CommandBarControl>, CommandBarControls
    {
        public OfficeCommandBarControls() : base(c => c.Caption) { }
        CommandBarControl CommandBarControls.this[object Index] => Get(Index);

        /// <summary>Adds a button (the only control type the add-ins use) at the end or before the 1-based position Before.</summary>
        public CommandBarControl Add(object Type, object Id, object Parameter, object Before, object Temporary)
        {
            var button = new OfficeCommandBarButton(this) { Tag = Parameter as string ?? "" };
            if (Before is int i && i >= 1 && i <= Count) list.Insert(i - 1, button);
            else Add(button);
            return button;
        }
    }

    public class OfficeCommandBarButton : CommandBarButton
    {
        readonly OfficeCommandBarControls owner;
        internal OfficeCommandBarButton(OfficeCommandBarControls owner) { this.owner = owner; }
        public string Caption { get; set; } = "";
        public bool Enabled { get; set; } = true;
        public bool Visible { get; set; } = true;
        public string Tag { get; set; }
        public void Delete(object Temporary = null) => owner.Remove(this);
        public event _CommandBarButtonEvents_ClickEventHandler Click;

        /// <summary>The user clicks the button (nothing happens while it is disabled).</summary>
        public void Execute()
        {
            bool cancel = false;
            if (Enabled) Click?.Invoke(this, ref cancel);
        }
    }

    /// <summary>A ribbon control as Office passes it to a callback: its id and the window (or contact card) it sits in.</summary>
    public class RibbonControl : IRibbonControl
    {
        public RibbonControl(string id, object context, string tag = "")
        {
            Id = id;
            Context = context;
            Tag = tag;
        }
        public string Id { get; }
        public object Context { get; }
        public string Tag { get; }
    }

    /// <summary>The ribbon handed to the onLoad callback; it records which controls the add-in asked to redraw.</summary>
    public class RibbonUI : IRibbonUI
    {
        public List<string> Invalidated { get; } = new List<string>();
        public void InvalidateControl(string ControlID) => Invalidated.Add(ControlID);
    }

    /// <summary>The contact card a contact-card ribbon control sits in.</summary>
    public class ContactCard : IMsoContactCard
    {
        public ContactCard(string address, MsoContactCardAddressType addressType)
        {
            Address = address;
            AddressType = addressType;
        }
        public string Address { get; }
        public MsoContactCardAddressType AddressType { get; }
    }
}
