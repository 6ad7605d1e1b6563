/*
 * Links a menu control to a view of the view manager, keeping the control's check mark and this
 * action's ViewShown and ViewClosed events in step with that view. The view identity is the
 * extension's Id and SecondaryId, read once in the constructor. Changes come from two sides: the
 * view manager reports a matching view shown or closed, which sets the check mark, or the
 * control's own CheckedChanged fires, which turns the checked state into the matching event. Run
 * invokes the control and then reports the resulting state.
 */
using System;
using Siemens.OptiClient.Plugins;
using Siemens.OptiClient.Plugins.Controls;
using Siemens.PluginModel;


namespace Elmerio.OptiClient.ServletServices.Forms.Actions
{
    internal class MenuControlAction : IViewAction
    {
        // Member
        private readonly IExtension _viewExtension = null;
        private readonly IViewManager _viewManager = null;
        private MenuControl _menuControl = null;
        private string _sViewId = string.Empty;
        private string _sSecondaryViewId = string.Empty;

        #region Implementation of IAction

        /// <summary>
        /// A null view extension leaves both ids empty and no control attached, so Run does nothing
        /// and IsViewShown returns false.
        /// </summary>
        public MenuControlAction(IViewManager viewManager, IExtension viewExtension)
        {
            _viewManager = viewManager;
            _viewExtension = viewExtension;
            if (_viewExtension != null)
            {
                _sViewId = _viewExtension["Id"];
                _sSecondaryViewId = _viewExtension["SecondaryId"];
            }

            RegisterEvents();
        }

        private void RegisterEvents()
        {
            if (_viewManager != null)
            {
                _viewManager.ViewClosed += ViewManager_ViewClosed;
                _viewManager.ViewShown += ViewManager_ViewShown;
            }

            if (_viewExtension != null)
            {
                // Only an extension instance that is a MenuControl is used; any other type leaves
                // the action without a control.
                _menuControl = _viewExtension.Instance as MenuControl;
                if (_menuControl != null)
                {
                    _menuControl.CheckedChanged += MenuControl_CheckedChanged;
                }
            }
        }

        public void Run()
        {
            if (_menuControl == null)
            {
                return;
            }

            // Reports the checked state as it stands after Invoke, whether or not Invoke changed
            // it.
            _menuControl.Invoke();
            MenuControl_CheckedChanged(this, EventArgs.Empty);
        }
        #endregion

        #region IView

        public event EventHandler ViewClosed;
        public event EventHandler ViewShown;

        /// <summary>
        /// Uses the control's check mark as the view state instead of asking the view manager.
        /// </summary>
        public bool IsViewShown()
        {
            if (_menuControl != null)
            {
                return _menuControl.Checked;
            }
            return false;
        }
        private void OnViewShown()
        {
            if (ViewShown != null)
            {
                ViewShown(this, EventArgs.Empty);
            }
        }

        private void OnViewClosed()
        {
            if (ViewClosed != null)
            {
                ViewClosed(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Compares both ids without regard to case. The second test covers null on one side and
        /// empty on the other, which String.Compare treats as different: a null secondary id from
        /// the event still matches an empty _sSecondaryViewId.
        /// </summary>
        private bool IsMyView(string sViewId, string sSecondaryViewId)
        {
            if (String.Compare(sViewId, _sViewId, true) == 0)
            {
                if (String.Compare(sSecondaryViewId, _sSecondaryViewId, true) == 0)
                {
                    return true;
                }
                if (string.IsNullOrEmpty(sSecondaryViewId) 
                    && string.IsNullOrEmpty(_sSecondaryViewId))
                {
                    return true;
                }
            }
            return false;
        }

        private void SetMenuControlProperty(bool bValue)
        {
            if (_menuControl != null)
            {
                _menuControl.Checked = bValue;
            }
        }
        #endregion

        #region EventHandling

        private void MenuControl_CheckedChanged(object sender, EventArgs e)
        {
            if (_menuControl == null)
            {
                return;
            }
            if (_menuControl.Checked)
            {
                OnViewShown();
            }
            else
            {
                OnViewClosed();
            }
        }

        private void ViewManager_ViewShown(object sender, ViewEventArgs e)
        {
            if (IsMyView(e.ViewId, e.SecondaryViewId))
            {
                // The check mark is set before ViewShown is raised, so handlers that call
                // IsViewShown already see true.
                SetMenuControlProperty(true);
                OnViewShown();
            }
        }

        private void ViewManager_ViewClosed(object sender, ViewEventArgs e)
        {
            if (IsMyView(e.ViewId, e.SecondaryViewId))
            {
                SetMenuControlProperty(false);
                OnViewClosed();
            }
        }

      
        #endregion
    }
}
