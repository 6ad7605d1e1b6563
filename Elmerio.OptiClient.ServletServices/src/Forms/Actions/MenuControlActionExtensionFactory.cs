using System;
using System.Collections.Generic;

using Siemens.PluginModel;

namespace Elmerio.OptiClient.ServletServices.Forms.Actions
{
    /// <summary>
    /// Class that implements the IExtensionFactory interface for the
    /// Siemens.OptiClient.Plugins.MenuControl extension point.
    /// </summary>
    [RegisterClassExtensionAttribute("Siemens.PluginModel.ExtensionFactory")]
    internal class MenuControlActionExtensionFactory : IExtensionFactory, IDisposable
    {
        private readonly IPluginContext _context;
        private readonly IExtensionPoint _actionExtensionPoint;
        private readonly IExtensionPoint _menuControlExtensionPoint;
        private readonly object _syncRoot = new object();
        /// <summary>
        /// Non-null means Initialize has run. Initialize and Dispose both test this field.
        /// </summary>
        private IExtensionFactoryManager _manager = null;
        private Dictionary<IExtension, MenuControlActionExtension> _menuControlActionExtensions =
            new Dictionary<IExtension, MenuControlActionExtension>();

        /// <summary>
        /// Creates a new MenuControlActionExtensionFactory.
        /// </summary>
        public MenuControlActionExtensionFactory(IPluginContext context)
        {
            _context = context;
            _actionExtensionPoint = _context.ExtensionRegistry.GetExtentionPointById("Siemens.OptiClient.Plugins.Action");

            if (_actionExtensionPoint == null)
                context.Trace("'Action' extension point not found");

            _menuControlExtensionPoint = _context.ExtensionRegistry.GetExtentionPointById("Siemens.OptiClient.Plugins.MenuControl");

            if (_menuControlExtensionPoint == null)
                context.Trace("'MenuControl' extension point not found");

        }

        /// <summary>
        /// Implements the IExtensionFactory.Initialize method.
        /// </summary>
        public void Initialize(IExtensionFactoryManager manager)
        {
            // The added and removed handlers take the same lock. An extension event raised on
            // another thread therefore waits until the existing extensions have been wrapped.
            lock (_syncRoot)
            {
                // A second Initialize without a Dispose in between throws.
                if (_manager != null)
                {
                    throw new Exception("factory already initialized");
                }

                _manager = manager;

                if (_menuControlExtensionPoint != null)
                {
                    _menuControlExtensionPoint.ExtensionAdded   += menucontrolExtensionPoint_ExtensionAdded;
                    _menuControlExtensionPoint.ExtensionRemoved += menucontrolExtensionPoint_ExtensionRemoved;

                    foreach (IExtension extension in _menuControlExtensionPoint.Extensions)
                    {
                        CreateActionExtension(extension);
                    }
                }
            }
        }

        /// <summary>
        /// Implements the IDisposable.Dispose method.
        /// </summary>
        public void Dispose()
        {
            // Does nothing if the factory was never initialized or is already disposed.
            lock (_syncRoot)
            {
                if (_manager == null)
                    return;

                if (_menuControlExtensionPoint != null)
                {
                    // Extensions that were skipped at creation have no entry in the map, so
                    // DestroyActionExtension ignores them.
                    foreach (IExtension extension in _menuControlExtensionPoint.Extensions)
                    {
                        DestroyActionExtension(extension);
                    }

                    _menuControlExtensionPoint.ExtensionAdded   -= menucontrolExtensionPoint_ExtensionAdded;
                    _menuControlExtensionPoint.ExtensionRemoved -= menucontrolExtensionPoint_ExtensionRemoved;
                }

                // Clearing the manager allows Initialize to be called again.
                _manager = null;
            }
        }

        /// <summary>
        /// This method is called by the plugin manager each time an extension is
        /// removed from the provided extension point.
        /// </summary>
        private void menucontrolExtensionPoint_ExtensionRemoved(object sender, ExtensionEventArgs e)
        {
            lock (_syncRoot)
            {
                DestroyActionExtension(e.Extension);
            }
        }

        /// <summary>
        /// This method is called by the plugin manager each time an extension is
        /// added to the provided extension point.
        /// </summary>
        private void menucontrolExtensionPoint_ExtensionAdded(object sender, ExtensionEventArgs e)
        {
            lock (_syncRoot)
            {
                CreateActionExtension(e.Extension);
            }
        }

        /// <summary>
        /// Creates a new extension with a MenuControlAction instance.
        /// </summary>
        private void CreateActionExtension(IExtension extension)
        {
            // A DefaultAction of "false" in any case, such as "FALSE", means no action is created.
            // Any other value, or none, creates one.
            if (string.Compare(extension["DefaultAction"], "false", true) == 0)
                return;

            MenuControlActionExtension actionExtension;

            actionExtension = new MenuControlActionExtension(extension, _context);

            // A second add for the same extension replaces the stored wrapper, and the earlier
            // wrapper is not reported as deleted.
            _menuControlActionExtensions[extension] = actionExtension;

            // Requires _manager, so this must only run after Initialize.
            _manager.NotifyExtensionCreated(actionExtension);
        }

        /// <summary>
        /// Extracts the value of the named view extension attribute. If there is no
        /// such attribute string.Empty is returned.
        /// </summary>
        private string GetAttributeValue(IExtension viewExtension, string sAttributeName)
        {
            foreach (IExtensionAttribute attribute in viewExtension.Attributes)
            {
                if (string.Compare(attribute.Name, sAttributeName, true) == 0)
                {
                    return attribute.Value;
                }
            }

            return "";
        }

        /// <summary>
        /// Destroys the MenuControlActionExtension that is associated with the
        /// provided extension.
        /// </summary>
        private void DestroyActionExtension(IExtension extension)
        {
            // Extensions without a wrapper, for example those with DefaultAction false, are
            // ignored.
            if (_menuControlActionExtensions.ContainsKey(extension))
            {
                MenuControlActionExtension actionExtension = _menuControlActionExtensions[extension];

                _menuControlActionExtensions.Remove(extension);

                _manager.NotifyExtensionDeleted(actionExtension);
            }
        }
    }
}
