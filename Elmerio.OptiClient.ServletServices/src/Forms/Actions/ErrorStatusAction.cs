/*
 * Tracks how many errors and warnings the component info manager reports, plus those of the
 * service info manager when the platform provides one, and exposes the outcome as an enabled and
 * visible state through IInfo. Every change event from either manager leads into UpdateProperties,
 * which recounts from scratch rather than adjusting a running total. Each IInfo property raises
 * its own change event only when its value really changes, so repeated recounts with the same
 * outcome stay silent. Run opens the shared info dialog filtered to errors and warnings.
 */
using System;
using System.Windows.Forms;
using Siemens.OptiClient.Common.ComponentInfo;
using Siemens.OptiClient.Plugins;
using Siemens.PluginModel;
using Siemens.Platform.Services;
using Siemens.Diagnostics;



namespace Elmerio.OptiClient.ServletServices.Forms.Actions
{
    public class ErrorStatusAction : IAction, IInfo
    {
        #region Private Member

        /// <summary>
        /// Null when the service manager offers no IServiceInfoManager; every use checks for that
        /// and then counts component items alone.
        /// </summary>
        private IServiceInfoManager _serviceInfoManager;
        private int _iTickCountStart = Environment.TickCount;
        /// <summary>
        /// Holds the last error total, component plus service; warnings are not included.
        /// </summary>
        private int _iErrorsCount = 0;
        /// <summary>
        /// Both start true; the recount in the constructor sets them to false when there is nothing
        /// to report, before any outside listener can subscribe.
        /// </summary>
        private bool _bEnabled = true;
        private bool _bVisible = true;
        // Update Eigenschaften
        private string _sText = string.Empty;
        private string _sTooltipText = string.Empty;
        private string _sTooltipTitle = string.Empty;

        #endregion

        #region Constructor

        /// <summary>
        /// Handlers are attached before the first count, so a change that arrives during
        /// construction is not missed; the service manager must be resolved before UpdateProperties
        /// runs, or its errors and warnings would be left out of the initial state.
        /// </summary>
        public ErrorStatusAction()
        {
            // Register event handlers.
            ComponentInfoManager.ComponentItemStateChanged += ComponentInfoManager_Changed;
            ComponentInfoManager.ComponentItemCountChanged += ComponentInfoManager_Changed;
            ComponentInfoManager.InfoItemCountChanged += ComponentInfoManager_Changed;
            ComponentInfoManager.InfoItemChanged += ComponentInfoManager_Changed;

            // Get Infomanager
            InitializeServiceInfoManager();

            // Anfangszustand initialisieren
            UpdateProperties();
        }

        /// <summary>
        /// Resolves the service info manager from the plugin model's service manager and subscribes
        /// to its count changes only when it exists. The direct handler call at the end runs a
        /// recount whether or not the service was found.
        /// </summary>
        private void InitializeServiceInfoManager()
        {
            _serviceInfoManager = Siemens.Platform.PluginModel.GetInstance().ServiceManager
                .GetService(typeof(IServiceInfoManager)) as IServiceInfoManager;
            if (_serviceInfoManager != null)
                _serviceInfoManager.ServiceInfoItemCountChanged += ServiceInfoManager_ServiceInfoItemCountChanged;
            ServiceInfoManager_ServiceInfoItemCountChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// Counts errors first and looks at warnings only when the error total is zero. For
        /// example, 0 component errors, 0 service errors and 2 component warnings give Enabled and
        /// Visible true, while zero everywhere clears Text and hides the item. Text is written only
        /// in that empty case, so otherwise it keeps its earlier value.
        /// </summary>
        private void UpdateProperties()
        {
            // Fehler und Warnungen zählen
            // Fehler
            int iErrors = ComponentInfoManager.Errors.Length;
            if (_serviceInfoManager != null)
            {
                iErrors += _serviceInfoManager.Errors.Length;
            }
            if (iErrors > 1)
            {
                Enabled = true;
                Visible = true;
            }
            else if (iErrors == 1)
            {
                Enabled = true;
                Visible = true;
            }
            else
            {
                // Warnungen	
                int iWarnings = ComponentInfoManager.Warnings.Length;
                if (_serviceInfoManager != null)
                {
                    iWarnings += _serviceInfoManager.Warnings.Length;
                }
                if (iWarnings > 1)
                {
                    Enabled = true;
                    Visible = true;
                }
                else if (iWarnings == 1)
                {
                    Enabled = true;
                    Visible = true;
                }
                else
                {
                    // weder Fehler noch Warnungen
                    Text = "";
                    Enabled = false;
                    Visible = false;
                }
            }
            if (_iErrorsCount != iErrors)
            {
                _iErrorsCount = iErrors;
            }
            _iErrorsCount = iErrors;
        }

        #endregion

        #region IAction
        // Show the dialog when run.
        private void ShowComponentInfoDialog(object state)
        {
            // The state argument is ignored; the signature fits a callback that takes a single
            // object, such as SendOrPostCallback.
            Run();
        }
        #endregion

        #region Event Handlers

        // Update configured properties if component state has changed.
        private void ComponentInfoManager_Changed(object sender, EventArgs e)
        {
            UpdateProperties();
        }

        /// <summary>
        /// Sender and arguments are not read, which lets InitializeServiceInfoManager call it
        /// directly with this and EventArgs.Empty.
        /// </summary>
        private void ServiceInfoManager_ServiceInfoItemCountChanged(object sender, EventArgs e)
        {
            UpdateProperties();
        }

        #endregion       
        #region IAction Members

        // Show the error dialog.
        public void Run()
        {
            // Any exception from showing the dialog goes to Failure.DoException instead of
            // reaching the menu or other caller that ran the action.
            try
            {
                // Combining the two flags limits the dialog to items in the Error or Warning
                // state.
                ComponentInfoManager.ShowInfoDialog(
                    null, 
                    ComponentStates.Error | ComponentStates.Warning, 
                    false);
            }
            catch (Exception e)
            {
                Failure.DoException(e);
            }
        }

        #endregion
        #region IInfo Members

        public bool Enabled
        {
            get { return _bEnabled; }
            // The equality check keeps EnabledChanged from firing when a recount sets the same
            // value again; the other properties follow the same rule.
            set
            {
                if (_bEnabled != value)
                {
                    _bEnabled = value;
                    OnEnabledChanged();
                }
            }
        }
        private void OnEnabledChanged()
        {
            if (EnabledChanged != null)
                EnabledChanged(this, EventArgs.Empty);
        }
        public event EventHandler EnabledChanged;

        public string Text
        {
            get { return _sText; }
            set
            {
                if (_sText != value)
                {
                    _sText = value;
                    OnTextChanged();
                }
            }
        }
        private void OnTextChanged()
        {
            if (TextChanged != null)
                TextChanged(this, EventArgs.Empty);
        }
        public event EventHandler TextChanged;

        public string TooltipText
        {
            get { return _sTooltipText; }
            set
            {
                if (_sTooltipText != value)
                {
                    _sTooltipText = value;
                    OnTooltipTextChanged();
                }
            }
        }
        private void OnTooltipTextChanged()
        {
            if (TooltipTextChanged != null)
                TooltipTextChanged(this, EventArgs.Empty);
        }
        public event EventHandler TooltipTextChanged;

        public string TooltipTitle
        {
            get { return _sTooltipTitle; }
            set
            {
                if (_sTooltipTitle != value)
                {
                    _sTooltipTitle = value;
                    OnTooltipTitleChanged();
                }
            }
        }
        private void OnTooltipTitleChanged()
        {
            if (TooltipTitleChanged != null)
                TooltipTitleChanged(this, EventArgs.Empty);
        }
        public event EventHandler TooltipTitleChanged;

        public bool Visible
        {
            get { return _bVisible; }
            set
            {
                if (_bVisible != value)
                {
                    _bVisible = value;
                    OnVisibleChanged();
                }
            }
        }
        private void OnVisibleChanged()
        {
            if (VisibleChanged != null)
                VisibleChanged(this, EventArgs.Empty);
        }
        public event EventHandler VisibleChanged;


        #endregion
    }
}
