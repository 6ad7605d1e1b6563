/*
 * Holds small menu actions: one shows the PDF help and one opens the options dialog. An abstract
 * base keeps the enabled, text, tooltip and visibility state of view actions. Each property setter
 * in the base compares the old and new values and raises its own change event only when they
 * differ.
 */
using System;

using Siemens.OptiClient.Plugins;
using Siemens.Windows.Forms;
using Siemens.Runtime;

namespace Elmerio.OptiClient.ServletServices.Forms.Actions
{
    /// <summary>
    /// This action opens the help file.
    /// Es startet die PDF-Hilfe.
    /// </summary>
    public class ShowHelpAction : IAction
    {
        #region IAction Members

        public void Run()
        {
            PdfHelp.Show();
        }

        #endregion
    }


    /// <summary>
    /// This action opens the options dialog.
    /// Diese Aktion öffnet den Optionendialog.
    /// </summary>
    public class ShowOptionsAction : IAction
    {
        private Siemens.PluginModel.IPluginContext _context;

        public ShowOptionsAction(Siemens.PluginModel.IPluginContext context) : base()
        {
            _context = context;
        }

        public ShowOptionsAction() : base()
        {

        }

        #region IAction Members

        public void Run()
        {
            // The service comes from the global plugin model. When it is absent, Run does nothing.
            IParameterService service = (IParameterService)Siemens.Platform.PluginModel.GetInstance().ServiceManager.GetService(typeof(IParameterService));

            if (service != null)
            {
                service.ShowOptionDialog(true, null, true);
            }
        }

        #endregion
    }

    /// <summary>
    /// Subclasses supply Run. A new instance starts disabled and visible, with empty text and
    /// tooltips.
    /// </summary>
    public abstract class ViewAction : IAction, IInfoAction, IInfo
    {
        protected ViewAction() : base()
        {

        }

        public abstract void Run();

        public event EventHandler EnabledChanged;

        /// <summary>
        /// The event fires only on a real change: false to true fires once, while true to true
        /// fires nothing.
        /// </summary>
        public bool Enabled 
        {
            get{ return _enabled;}

            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    if (EnabledChanged != null)
                    {
                        // The event arguments are null here, so handlers must not dereference e.
                        EnabledChanged(this, null);
                    }
                }
            }
        }

        /// <summary>
        /// Since _enabled already starts false, this raises EnabledChanged only if Enabled was set
        /// to true before.
        /// </summary>
        protected void Initialize()
        {
            Enabled = false;
        }

        #region ICallback Members

        /// <summary>
        /// An empty hook that subclasses may override.
        /// </summary>
        public virtual void WebClientServiceStateChanged(object sender, System.EventArgs e)
        {}

        #endregion


        #region IInfo Members

        public string Text
        {
            get
            {
                return _sText; 
            }
            set
            {
                // Strings compare by value, so setting the same text fires nothing. Null and empty
                // differ, so switching from "" to null fires TextChanged.
                if (value != _sText)
                {
                    _sText = value;
                    OnChanged();
                }
            }
        }

        /// <summary>
        /// Subclasses may override this. An override that skips the base call stops TextChanged
        /// from being raised.
        /// </summary>
        protected virtual void OnChanged()
        {
            if (TextChanged != null)
            {
                TextChanged(this, new EventArgs());
            }
        }

        public event EventHandler TextChanged;

        #endregion

        #region IInfo Members

        public string TooltipText
        {
            get
            {
                return _sTooltipText;
            }
            set
            {
                if (value != _sTooltipText)
                {
                    _sTooltipText = value;
                    OnTooltipTextChanged();
                }
            }
        }

        protected virtual void OnTooltipTextChanged()
        {
            if (TooltipTextChanged != null)
            {
                TooltipTextChanged(this, new EventArgs());
            }
        }

        public event EventHandler TooltipTextChanged;

        #endregion

        #region IInfo Members

        public string TooltipTitle
        {
            get
            {
                return _sTooltipTitle;
            }
            set
            {
                if (value != _sTooltipTitle)
                {
                    _sTooltipTitle = value;
                    OnTooltipTitleChanged();
                }
            }
        }

        protected virtual void OnTooltipTitleChanged()
        {
            if (TooltipTitleChanged != null)
            {
                TooltipTitleChanged(this, new EventArgs());
            }
        }

        public event EventHandler TooltipTitleChanged;

        #endregion

        #region IInfo Members

        public bool Visible
        {
            get
            {
                return _bVisible;
            }
            set
            {
                if (value != _bVisible)
                {
                    _bVisible = value;
                    OnVisibleChanged();
                }
            }
        }

        protected virtual void OnVisibleChanged()
        {
            if (VisibleChanged != null)
            {
                VisibleChanged(this, new EventArgs());
            }
        }

        public event EventHandler VisibleChanged;

        #endregion

        /// <summary>
        /// Backing fields whose initial values define the starting state: visible, empty strings
        /// and disabled.
        /// </summary>
        private bool    _bVisible           = true;
        private string  _sTooltipTitle      = string.Empty;
        private string  _sTooltipText       = string.Empty;
        private string  _sText              = string.Empty;
        bool _enabled = false;
    }
}
