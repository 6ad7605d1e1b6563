/*
 * Builds the tray icon's context menu afresh each time it opens, from a fixed set of root items:
 * an errors-and-warnings entry when the component info manager reports any, then settings, info
 * and exit. Clicks are routed by each item's menu type to a newly created action that is run at
 * once. Between openings, component state changes add or remove the errors-and-warnings entry on
 * the live menu; those edits are moved to the form's thread and then posted through the
 * application's synchronization context. The caller must hand over the strip through
 * InitializecontextMenuStripNEWNew, which attaches the Opening handler that builds everything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Siemens.Diagnostics;
using Siemens.OptiClient.Common.ComponentInfo;
using Siemens.OptiClient.Plugins;
using Siemens.PluginModel;
using Siemens.Runtime;

using Siemens.OptiClient.Runtime;
using Siemens.OptiClient.PhoneControls;
using Elmerio.OptiClient.ServletServices.Forms.Actions;


namespace Elmerio.OptiClient.ServletServices.Forms.SystemTrayMenu
{
    internal class SysTrayMenu : Form
    {
        /// <summary>
        /// The localized strings are looked up once, when the type is initialized, under this
        /// topic, and stay fixed for the life of the process.
        /// </summary>
        static readonly string lng_topic = "SystemTrayActions";
        static readonly string UnknownText = Lng.GetString(lng_topic, "Unknown.Text", "Unknown");
        static readonly string l_sSettings = Lng.GetString(lng_topic, "Siemens.OptiClient.WebHidden.Actions.ShowOptionsAction.Text", "Settings");
        static readonly string l_sHelp = Lng.GetString(lng_topic, "helpToolStripMenuItem.Text", "Hilfe");
        static readonly string l_sAbout = Lng.GetString(lng_topic, "version.Text", "Version");
        static readonly string l_sInfo = Lng.GetString(lng_topic, "info.Text", "Info.");
        static readonly string l_sUpdate = Lng.GetString(lng_topic, "Siemens.OptiClient.WebHidden.Actions.UpdateAction.Text", "Update");
        static readonly string l_sExit = Lng.GetString(lng_topic, "exitToolStripMenuItem.Text", "Beenden");
        static readonly string l_sErrorsWarnings = Lng.GetString(lng_topic, "Siemens.OptiClient.WebHidden.Actions.ErrorStatusAction.Text", "Errors and Warnings");
        private Utils utils = Siemens.OptiClient.PhoneControls.Utils.getInstance();
        private readonly IViewManager viewManager = Siemens.Platform.PluginModel.GetInstance().ServiceManager
            .GetService(typeof(IViewManager)) as IViewManager;
        ExtendedToolStripSeparator toolStripSeparator = null;
        System.Collections.Generic.Dictionary<string,string> m_listHotkeys = new System.Collections.Generic.Dictionary<string, string>();
        /// <summary>
        /// A single item reused across openings; its drop-down is cleared each time rather than
        /// recreated.
        /// </summary>
        MyMenuItem elmerioImage = new MyMenuItem();
        bool autoSize = true;
        Cursor cursor = Cursors.Hand;
        /// <summary>
        /// Trace category for this menu's messages; the state change handler traces under SYSTRAY
        /// instead.
        /// </summary>
        private readonly string _sCategory = "STMEN";
        /// <summary>
        /// Replaced by the strip passed to InitializecontextMenuStripNEWNew; the instance created
        /// here only serves until then.
        /// </summary>
        public ContextMenuStrip contextMenuStripNEW = new ContextMenuStrip();

        public SysTrayMenu()
        {
            // Only the component state event is subscribed; the menu is also rebuilt in full on
            // each opening.
            ComponentInfoManager.ComponentItemStateChanged += ComponentInfoManager_ComponentItemChanged;
            
        }

        /// <summary>
        /// Adopts the caller's strip, applies size, cursor, 16 by 16 image scaling and the
        /// background renderer, and hooks Opening; each call adds another Opening handler to the
        /// strip it is given.
        /// </summary>
        public void InitializecontextMenuStripNEWNew(ContextMenuStrip contextMenuStripNEW)
        {
            this.contextMenuStripNEW = contextMenuStripNEW;
            this.contextMenuStripNEW.AutoSize = autoSize;
            this.contextMenuStripNEW.Cursor = cursor;
            this.contextMenuStripNEW.ImageScalingSize = new Size(16, 16);
            this.contextMenuStripNEW.Renderer = new BackgroundImageRenderer();
            this.contextMenuStripNEW.Name = "contextMenuStripNEW";
            this.contextMenuStripNEW.Text = "PridaLor Addins Menu";
            this.contextMenuStripNEW.Dock = DockStyle.Top;
            this.contextMenuStripNEW.Opening += contextMenuStripNEW_Opening;
        }

        /// <summary>
        /// Clears and rebuilds the items on every opening, so the menu reflects the error and
        /// warning state at that moment.
        /// </summary>
        private void contextMenuStripNEW_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (Trace.Active) Trace.WriteLine("contextMenuStripNEW_Opening X: "+ Cursor.Position.X.ToString() + " Y: " + Cursor.Position.Y.ToString(), _sCategory);
            contextMenuStripNEW.Items.Clear();
            // Only component errors and warnings are counted here; the service info manager's
            // items are not.
            if ((ComponentInfoManager.Errors.Length != 0) || (ComponentInfoManager.Warnings.Length != 0))
            {
                CreateMainMenuItem(autoSize, Elmerio.OptiClient.ServletServices.Properties.Resources.Exclamation_SystemTray, "ErrorsAndWarnings", l_sErrorsWarnings, MenuType.errorsWarnings);
            }
            CreateMainMenuItem(autoSize, Elmerio.OptiClient.ServletServices.Properties.Resources.Settings_SystemTray, "Settings", l_sSettings, MenuType.settings);
            CreateMainMenuItem(autoSize, Elmerio.OptiClient.ServletServices.Properties.Resources.Info_SystemTray, "Info", l_sInfo, MenuType.info);
            CreateMainMenuItem(autoSize, Elmerio.OptiClient.ServletServices.Properties.Resources.Close_SystemTray, "Exit", l_sExit, MenuType.exit);
            // elmerioImage is configured here but never added to the strip, so it does not appear in
            // the menu this method builds.
            elmerioImage.AutoSize = autoSize;
            elmerioImage.BackgroundImage = Elmerio.OptiClient.ServletServices.Properties.Resources.SystemTrayPicture;
            elmerioImage.BackgroundImageLayout = ImageLayout.Stretch;
            elmerioImage.Name = "elmerioImage";
            elmerioImage.Text = "";
            elmerioImage.DisplayStyle = ToolStripItemDisplayStyle.None;
            elmerioImage.DropDown.Items.Clear();
            elmerioImage.menuType = MenuType.elmerioImage;
            if (Trace.Active) Trace.WriteLine("contextMenuStripNEW_OpeningX: " + Cursor.Position.X.ToString() + " Y: " + Cursor.Position.Y.ToString(), _sCategory);
        }

        /// <summary>
        /// Create items in the root menu.
        /// </summary>
        private void CreateMainMenuItem(bool autoSize, Image image, string name, string text, MenuType menuType)
        {
            // Each root item gets subMenuType none and is wired for clicks, hover and drop-down
            // opening.
            MyMenuItem newMenuItem = new MyMenuItem(menuType);
            newMenuItem.subMenuType = SubMenuType.none;
            newMenuItem.AutoSize = autoSize;
            newMenuItem.Image = image;
            newMenuItem.Name = name;
            newMenuItem.Text = text;
            newMenuItem.Click += new System.EventHandler(this.MenuClick);
            newMenuItem.MouseHover += ItemMouseHover;
            newMenuItem.DropDownOpening += NewMenuItem_DropDownOpening;
            // Presence and views items keep the image margin in their drop-downs; every other type
            // hides it.
            if ((newMenuItem.menuType != MenuType.presence) && (newMenuItem.menuType != MenuType.views))
            {
                ((ToolStripDropDownMenu)newMenuItem.DropDown).ShowImageMargin = false;
            }

            // Index 0 keeps the errors-and-warnings item on top even when InsertErrorsAndWarnings
            // adds it after settings, info and exit already exist; Update and Refresh redraw a
            // menu that may be open.
            if (newMenuItem.menuType == MenuType.errorsWarnings)
            {
                contextMenuStripNEW.Items.Insert(0, newMenuItem);
                contextMenuStripNEW.Update();
                contextMenuStripNEW.Refresh();
            }
            else
            {
                contextMenuStripNEW.Items.Add(newMenuItem);
            }
            
        }

        /// <summary>
        /// Sends drop-down opening through the hover handler so both share one path.
        /// </summary>
        private void NewMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            ItemMouseHover(sender, e);
        }

        /// <summary>
        /// Adds a sub-item under the root item whose menu type matches. Update sub-items are added
        /// only when the update service exists and reports an update folder; for settings the root
        /// item is switched to image and text and only advSettings sub-items are added; any other
        /// type is added as is. With no matching root item nothing is added.
        /// </summary>
        private void CreateToolStripMenuItem(MenuType menuType, SubMenuType subMenuType, string name, string text, Image image, ToolStripItemDisplayStyle toolStripItemDisplayStyle)
        {
            MyMenuItem newMenuItem = new MyMenuItem(menuType, subMenuType);
            newMenuItem.DisplayStyle = toolStripItemDisplayStyle;
            newMenuItem.Name = name;
            newMenuItem.Text = text;
            newMenuItem.Click += new System.EventHandler(this.MenuClick);
            if (image != null)
            {
                newMenuItem.Image = image;
            }
            if (contextMenuStripNEW != null)
            {
                // Every item in the strip must be a MyMenuItem, or the cast in this loop throws;
                // the same holds for the insert and remove loops below.
                foreach (MyMenuItem anyItem in contextMenuStripNEW.Items)
                {
                    if (anyItem.menuType == newMenuItem.menuType)
                    {
                        if (newMenuItem.subMenuType == SubMenuType.update)
                        {
                            IUpdateService updateService = Siemens.Platform.PluginModel.GetInstance().ServiceManager
                                    .GetService(typeof(IUpdateService)) as IUpdateService;
                            if ((updateService!= null) && (updateService.IsUpdateFolderSpecified())){
                                anyItem.DropDownItems.Add(newMenuItem);
                            }
                        }
                        else if (newMenuItem.menuType == MenuType.settings)
                        {
                            anyItem.DisplayStyle = ToolStripItemDisplayStyle.ImageAndText;
                            if (newMenuItem.subMenuType == SubMenuType.advSettings)
                            {
                                anyItem.DropDownItems.Add(newMenuItem);
                            }
                        }
                        else {
                            anyItem.DropDownItems.Add(newMenuItem);
                        }                
                    }
                }
            }
        }

        private void ItemMouseHover(object sender, EventArgs e)
        {
            MyMenuItem aMenuItem = sender as MyMenuItem;
            
            switch (aMenuItem.menuType)
            {
                case MenuType.settings:
                    break;
                case MenuType.info:
                    break;
                case MenuType.exit:
                    break;
            }
        }


        /// <summary>
        /// Creates a fresh action for each click and runs it directly in the click handler.
        /// </summary>
        private void MenuClick(object sender, EventArgs e)
        {
            MyMenuItem aMenuItem = sender as MyMenuItem;
            
            // Items whose menuType has no case here, such as elmerioImage, do nothing on click.
            switch (aMenuItem.menuType)
            {
                case MenuType.settings:
                    if (Trace.Active) Trace.WriteLine("Settings click received", _sCategory);
                    IAction settingsAction = new PluginIntegrationUserInterfaceAction();
                    if (settingsAction != null)
                    {
                        settingsAction.Run();
                    }
                    break;
                case MenuType.info:
                    if (Trace.Active) Trace.WriteLine("Info click received", _sCategory);
                    // A new AboutDialogAction on each click means its open-dialog flag starts
                    // false every time.
                    IAction infoAction = new AboutDialogAction();
                    if (infoAction != null)
                    {
                        infoAction.Run();
                    }
                    break;
                 case MenuType.errorsWarnings:
                    if (Trace.Active) Trace.WriteLine("errorsWarnings_ClickEvent received", _sCategory);
                    IAction errWarAction = new ErrorStatusAction();
                    if (errWarAction != null)
                    {
                        errWarAction.Run();
                    }
                    break;
                case MenuType.exit:
                    if (Trace.Active) Trace.WriteLine("Exit click received", _sCategory);
                    // ExitAction closes the main form, so shutdown goes through that form's normal
                    // closing path.
                    IAction exitAction = new Elmerio.OptiClient.ServletServices.Forms.Actions.ExitAction();
                    if (exitAction != null)
                    {
                        exitAction.Run();
                    }
                    break;
            }
        }


        /// <summary>
        /// If raised off the form's thread, it queues itself on that thread with BeginInvoke and
        /// returns, and the work then runs there. During application shutdown nothing is changed.
        /// </summary>
        private void ComponentInfoManager_ComponentItemChanged(object sender, EventArgs e)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new EventHandler(ComponentInfoManager_ComponentItemChanged), new object[] { sender, e });
            }
            else
            {
                if (!Siemens.OptiClient.Runtime.Application.ShutingDown)
                {
                    if ((ComponentInfoManager.Errors.Length != 0) || (ComponentInfoManager.Warnings.Length != 0))
                    {
                        try
                        {
                            // Menu edits are posted rather than run inline, so they happen after
                            // this handler returns; a failing Post is only traced.
                            Siemens.OptiClient.Runtime.Application.SyncContext.Post(InsertErrorsAndWarnings, null);
                        }
                        catch (Exception exc)
                        {
                            Trace.WriteLine(exc.Message, "SYSTRAY");
                        }
                    }
                    else
                    {
                        try
                        {
                            Siemens.OptiClient.Runtime.Application.SyncContext.Post(RemoveErrorsAndWarnings, null);
                        }
                        catch (Exception exc)
                        {
                            Trace.WriteLine(exc.Message, "SYSTRAY");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Leaves the menu alone when the strip is empty, for instance before its first opening;
        /// the next Opening builds the full list anyway. The presence check stops a second
        /// errors-and-warnings item from being added when several state changes arrive.
        /// </summary>
        private void InsertErrorsAndWarnings(Object state)
        {
            bool bAlreadyInMenu = false;
            if ((contextMenuStripNEW != null) && (contextMenuStripNEW.Items.Count > 0))
            {
                foreach (MyMenuItem anyMenuItem in contextMenuStripNEW.Items)
                {
                    if (anyMenuItem.menuType == MenuType.errorsWarnings)
                    {
                        bAlreadyInMenu = true;
                    }
                    if (anyMenuItem.menuType == MenuType.elmerioImage)
                    {
                        elmerioImage.DropDown.Items.Clear();
                    }
                }
                if (!bAlreadyInMenu)
                {
                    CreateMainMenuItem(autoSize, Elmerio.OptiClient.ServletServices.Properties.Resources.Exclamation_SystemTray, "ErrorsAndWarnings", l_sErrorsWarnings, MenuType.errorsWarnings);
                }
            }
        }

        /// <summary>
        /// Finds the entry by the Name that CreateMainMenuItem assigns and removes the last match;
        /// if there is none, nothing happens.
        /// </summary>
        private void RemoveErrorsAndWarnings(Object state)
        {
            MyMenuItem menuItem = null;
            if ((contextMenuStripNEW != null) && (contextMenuStripNEW.Items.Count > 0))
            {
                foreach (MyMenuItem anyMenuItem in contextMenuStripNEW.Items)
                {
                    if (anyMenuItem.Name == "ErrorsAndWarnings")
                    {
                        menuItem = anyMenuItem;
                    }
                }
                if (menuItem != null)
                {
                    contextMenuStripNEW.Items.Remove(menuItem);
                    contextMenuStripNEW.Update();
                    contextMenuStripNEW.Refresh();
                }
            }
        }

        #region new Windows Designer generated class

        /// <summary>
        /// Sets up a dark, borderless form kept out of the taskbar; layout is suspended while the
        /// properties are set.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.BackColor = Color.FromArgb(36, 36, 37);
            this.BackgroundImageLayout = ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "SysTrayMenu";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = SizeGripStyle.Hide;
            this.ResumeLayout(false);
        }
        #endregion
    }
}
