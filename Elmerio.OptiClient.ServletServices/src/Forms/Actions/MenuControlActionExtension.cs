/*
 * Adapts one menu-control extension so the plugin registry can also treat it as an action
 * extension. The constructor copies selected attribute values from the wrapped extension into its
 * own attribute objects, each bound to the matching attribute definition of the action extension
 * point. Later edits on the wrapped extension are pushed into those copies by
 * extension_AttributeChanged. The ValueChanged event of each copy is raised again as this object's
 * AttributeChanged, so listeners see edits made on the source. CreateInstance builds a
 * MenuControlAction on first use from the view manager service and returns that same object on
 * every later call.
 */
using System;
using System.Windows.Forms;

using Siemens.OptiClient.Plugins;
using Siemens.PluginModel;

namespace Elmerio.OptiClient.ServletServices.Forms.Actions
{
    /// <summary>
    /// Class that implements the Siemens.PluginModel.IExtension for the extension point Siemens.OptiClient.Plugins.Action
    /// on behalf of a Siemens.OptiClient.Plugins.MenuControl extension.
    /// </summary>
    internal class MenuControlActionExtension : IExtension
    {
        /// <summary>
        /// The wrapped menu-control extension: the source of the initial attribute values and of
        /// the image resource, and the object handed to the created MenuControlAction.
        /// </summary>
        private readonly IExtension              _extension;
        /// <summary>
        /// The action extension point, looked up by id. It is reported as this object's
        /// ExtensionPoint, and its attribute definitions supply the defaults used by the indexer.
        /// </summary>
        private readonly IExtensionPoint         _actionExtensionPoint;
        /// <summary>
        /// Unlike the other attributes, its value is fixed to the full type name of
        /// MenuControlAction and is never read from the wrapped extension.
        /// </summary>
        private readonly ExtensionAttribute      _classAttribute;
        private readonly ExtensionAttribute      _imageAttribute;
        private readonly ExtensionAttribute      _textAttribute;
        private readonly ExtensionAttribute      _tooltiptextAttribute;
        private readonly ExtensionAttribute      _tooltiptitleAttribute;
        private readonly ExtensionAttribute      _descriptionAttribute;
        private readonly ExtensionAttribute      _categoryIdAttribute;
        private readonly ExtensionAttribute      _priorityAttribute;
        /// <summary>
        /// The plugin context of the creator, used to reach the service manager and to report
        /// DeclaringPlugin.
        /// </summary>
        private readonly IPluginContext          _factoryContext;
        private readonly ExtensionAttribute      _enabledAttribute;
        /// <summary>
        /// The cached action object. It stays null until the first successful CreateInstance call.
        /// </summary>
        private          object                  _instance = null;

        /// <summary>
        /// Creates a new MenuControlActionExtension instance.
        /// </summary>
        public MenuControlActionExtension(IExtension extension, IPluginContext context)
        {
            // A null extension leaves every field unset and subscribes to no events.
            if (extension == null)
                return;

            _extension = extension;
            // Subscribing here lets later changes on the source extension reach the copies below
            // through extension_AttributeChanged.
            _extension.AttributeChanged += new EventHandler<ExtensionAttributeEventArgs>(extension_AttributeChanged);

            _factoryContext = context;

            _actionExtensionPoint                          = context.ExtensionRegistry.GetExtentionPointById("Siemens.OptiClient.Plugins.Action");

            // Each attribute built below attaches the action point's definition found by name and
            // routes its ValueChanged to attribute_ValueChanged, so any change to a copy is
            // re-raised by this object.
            _classAttribute                                = new ExtensionAttribute("Class"       , typeof (MenuControlAction).FullName);
            _classAttribute.ExtentionPointAttribute        = _actionExtensionPoint[_classAttribute.Name];
            _classAttribute.ValueChanged += new EventHandler(attribute_ValueChanged);
                
            // Text, tooltip, image and description start as copies of the source attribute with
            // the same name, as read through its indexer at construction time.
            _textAttribute                                 = new ExtensionAttribute("Text"     , extension["Text"]);
            _textAttribute.ExtentionPointAttribute         = _actionExtensionPoint[_textAttribute.Name];
            _textAttribute.ValueChanged += new EventHandler(attribute_ValueChanged);
   
            _tooltiptextAttribute                          = new ExtensionAttribute("TooltipText", extension["TooltipText"]);
            _tooltiptextAttribute.ExtentionPointAttribute  = _actionExtensionPoint[_tooltiptextAttribute.Name];
            _tooltiptextAttribute.ValueChanged += new EventHandler(attribute_ValueChanged);

            _tooltiptitleAttribute                         = new ExtensionAttribute("TooltipTitle", extension["TooltipTitle"]);
            _tooltiptitleAttribute.ExtentionPointAttribute = _actionExtensionPoint[_tooltiptitleAttribute.Name];
            _tooltiptitleAttribute.ValueChanged += new EventHandler(attribute_ValueChanged);

            _imageAttribute                                = new ExtensionAttribute("Image"    , extension["Image"]);
            _imageAttribute.ExtentionPointAttribute        = _actionExtensionPoint[_imageAttribute.Name];
            _imageAttribute.ValueChanged += new EventHandler(attribute_ValueChanged);

            _descriptionAttribute                          = new ExtensionAttribute("Description", extension["Description"]);
            _descriptionAttribute.ExtentionPointAttribute  = _actionExtensionPoint[_descriptionAttribute.Name];
            _descriptionAttribute.ValueChanged += new EventHandler(attribute_ValueChanged);

            // An empty or null CategoryId falls back to "view": a source with no CategoryId yields
            // "view", while "tools" stays "tools". The fallback applies only here, because
            // extension_AttributeChanged copies a later value unchanged.
            _categoryIdAttribute                           = new ExtensionAttribute("CategoryId", string.IsNullOrEmpty(extension["CategoryId"]) ? "view" : extension["CategoryId"]);
            _categoryIdAttribute.ExtentionPointAttribute   = _actionExtensionPoint[_categoryIdAttribute.Name];
            _categoryIdAttribute.ValueChanged += new EventHandler(attribute_ValueChanged);

            _priorityAttribute                             = new ExtensionAttribute("Priority"  ,extension["Priority"]);
            _priorityAttribute.ExtentionPointAttribute     = _actionExtensionPoint[_categoryIdAttribute.Name];
            _priorityAttribute.ValueChanged               += new EventHandler(attribute_ValueChanged);

            _enabledAttribute                              = new ExtensionAttribute("Enabled", extension["Enabled"].ToString());
            _enabledAttribute.ExtentionPointAttribute      = _actionExtensionPoint[_categoryIdAttribute.Name];
            _enabledAttribute.ValueChanged                += new EventHandler(attribute_ValueChanged);
        }

        /// <summary>
        /// Copies a changed source value into the matching local attribute, using a case-sensitive
        /// switch on the name. Names not listed, such as Priority or Class, are ignored. Assigning
        /// Value fires that attribute's ValueChanged, so one source change produces one
        /// AttributeChanged from this object.
        /// </summary>
        private void extension_AttributeChanged(object sender, ExtensionAttributeEventArgs e)
        {
            switch (e.Attribute.Name)
            {
                case "Text"         : _textAttribute.Value           =  e.Attribute.Value ; break;
                case "TooltipText"  : _tooltiptextAttribute.Value    =  e.Attribute.Value ; break;
                case "TooltipTitle" : _tooltiptitleAttribute.Value   =  e.Attribute.Value ; break;
                case "Image"        : _imageAttribute.Value          =  e.Attribute.Value ; break;
                case "Description"  : _descriptionAttribute.Value    =  e.Attribute.Value ; break;
                case "CategoryId"   : _categoryIdAttribute.Value     =  e.Attribute.Value ; break;
                case "Enabled"      : _enabledAttribute.Value        =  e.Attribute.Value ; break;
            }
        }

        /// <summary>
        /// The sender is the local attribute whose value changed. It is passed on through an
        /// as-cast, so a sender that is not an IExtensionAttribute arrives as null in the event
        /// arguments.
        /// </summary>
        private void attribute_ValueChanged(object sender, EventArgs e)
        {
            if (AttributeChanged != null)
            {
                AttributeChanged(this, new ExtensionAttributeEventArgs(sender as IExtensionAttribute));
            }
        }

        #region IExtension Members

        /// <summary>
        /// Implements Siemens.PluginModel.IExtension.Attributes.get
        /// </summary>
        public IExtensionAttribute[] Attributes
        {
            // Builds a new array on each call, holding six attributes: class, text, image,
            // description, category and priority. The tooltip and enabled copies are not in it, so
            // the indexer cannot find them through this list.
            get
            {
                return new IExtensionAttribute[]
                {
                    _classAttribute       ,
                    _textAttribute        ,
                    _imageAttribute       ,
                    _descriptionAttribute ,
                    _categoryIdAttribute  ,
                    _priorityAttribute    
                };
            }
        }

        /// <summary>
        /// Implements Siemens.PluginModel.IExtension.CreateInstance.
        /// </summary>
        public object CreateInstance(string attributeName, params object[] args)
        {
            // Only the Class attribute can be instantiated. Any other name, including a different
            // casing, throws because != compares ordinally.
            if (attributeName != _classAttribute.Name)
            {
                throw new Exception("invalid attribute name");
            }

            // The action is created on the first call only, and args are ignored. Later calls
            // return the cached object.
            if (_instance == null)
            {
                // The view manager is fetched from the creator context's service manager and cast
                // directly to IViewManager.
                IViewManager manager = (IViewManager)_factoryContext.ServiceManager.GetService(typeof(IViewManager));

                _instance = new MenuControlAction(manager, _extension);
            }

            return _instance;
        }

        /// <summary>
        /// Implements Siemens.PluginModel.IExtension.CreateInstance.
        /// </summary>
        public object CreateInstance(string attributeName)
        {
            // Forwards to the params overload with an empty argument array.
            return CreateInstance(attributeName, new object[0]);
        }

        /// <summary>
        /// Implements Siemens.PluginModel.IExtension.Instance.
        /// </summary>
        public object Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Implements Siemens.PluginModel.IExtension.DeclaringPlugin.
        /// </summary>
        public IPlugin DeclaringPlugin
        {
            get
            {
                return _factoryContext.Plugin;
            }
        }

        /// <summary>
        /// Implements Siemens.PluginModel.IExtension.ExtensionPoint.
        /// </summary>
        public IExtensionPoint ExtensionPoint
        {
            get
            {
                return _actionExtensionPoint;
            }
        }

        /// <summary>
        /// Implements Siemens.PluginModel.IExtension.ExtensionPointId.
        /// </summary>
        public string ExtensionPointId
        {
            get
            {
                return _actionExtensionPoint.Id;
            }
        }

        /// <summary>
        /// Implements Siemens.PluginModel.IExtension.GetType.
        /// </summary>
        public Type GetType(string attributeName)
        {
            // Accepts only the Class attribute name and reports ViewAction as the type.
            if (attributeName != _classAttribute.Name)
            {
                throw new Exception("invalid attribute name");
            }

            return typeof (ViewAction);
        }

        /// <summary>
        /// Implements Siemens.PluginModel.IExtension.LoadResource.
        /// </summary>
        public System.IO.Stream LoadResource(string attributeName)
        {
            // Only the Image attribute has a resource. The stream comes from the wrapped extension
            // under the same name.
            if (attributeName != _imageAttribute.Name)
            {
                throw new Exception("invalid attribute name");
            }

            return _extension.LoadResource(attributeName);
        }

        /// <summary>
        /// Implements Siemens.PluginModel.IExtension.this[].get
        /// </summary>
        public string this[string name]
        {
            // Matches name case-insensitively against Attributes and returns the first hit's
            // current value. With no hit, it falls back to the action point definition's
            // DefaultValue, or null when there is no point or no definition. For example,
            // this["text"] returns the Text copy, while this["TooltipText"] is not in Attributes
            // and yields the point's default for TooltipText.
            get
            {
                IExtensionAttribute sourceAttribute = null;

                foreach (IExtensionAttribute a in Attributes)
                {
                    if (string.Compare(name, a.Name, true) == 0)
                    {
                        sourceAttribute = a;
                        break;
                    }
                }

                if (sourceAttribute != null)
                {
                    return sourceAttribute.Value;
                }
                else
                {
                    IExtensionPoint ep = ExtensionPoint;

                    if (ep == null)
                    {
                        return null;
                    }

                    IExtensionPointAttribute epa = ep[name];

                    if (epa == null)
                    {
                        return null;
                    }

                    return epa.DefaultValue;
                }
            }
        }

        /// <summary>
        /// Raised from attribute_ValueChanged whenever a local attribute copy changes value.
        /// </summary>
        public event EventHandler<ExtensionAttributeEventArgs> AttributeChanged;

        #endregion
    }
}
