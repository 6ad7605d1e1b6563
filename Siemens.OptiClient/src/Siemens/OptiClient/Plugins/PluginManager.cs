namespace Siemens.OptiClient.Plugins
{
  using System;
  using System.Collections.Generic;
  using System.IO;
  using System.Linq;
  using System.Reflection;
  using System.Windows.Forms;
  using Siemens.OptiClient.EventBroker;
  using Siemens.OptiClient.Plugins.Services;
  using Siemens.OptiClient.Serialization;

  /// <summary>
  /// The plug-ins of the running client and their services. At start the host loads the
  /// assemblies beside the exe that build on this framework, creates each plug-in class in them
  /// with its kept parameters, gathers its services, joins it to the event broker and starts it;
  /// at the end it stops them in the reverse order.
  /// </summary>
  public static class PluginManager
  {
    /// <summary>
    /// The first service of the running plug-ins that is a serviceType (class or interface);
    /// null when there is none.
    /// </summary>
    public static Service GetService(Type serviceType)
    {
      return GetServices<Service>().FirstOrDefault(serviceType.IsInstanceOfType);
    }

    /// <summary>
    /// The services of the running plug-ins that are a T.
    /// </summary>
    public static T[] GetServices<T>()
    {
      lock (s_lock)
      {
        return s_services.OfType<T>().ToArray();
      }
    }

    /// <summary>
    /// The objects of the plug-ins' classes registered as extensions of "Siemens.PluginModel.Service".
    /// </summary>
    internal static object[] ClassServices
    {
      get
      {
        lock (s_lock)
        {
          return s_classServices.ToArray();
        }
      }
    }

    /// <summary>
    /// The plug-ins created, in their start order.
    /// </summary>
    internal static Plugin[] Plugins
    {
      get
      {
        lock (s_lock)
        {
          return s_plugins.ToArray();
        }
      }
    }

    /// <summary>
    /// Loads the plug-ins' assemblies in the folder and creates their registered classes (the
    /// master window among them, if a plug-in brings its own).
    /// </summary>
    internal static void Load(string sFolder)
    {
      s_types = FindPluginTypes(sFolder).ToList();
      foreach (Type type in s_types.Where(IsRegisteredService))
      {
        try
        {
          object service = Activator.CreateInstance(type, true);
          lock (s_lock)
            s_classServices.Add(service);
          Trace("Start", "created service " + type.FullName);
        }
        catch (Exception e)
        {
          Trace("Start", "not created " + type.FullName + ": " + (e.InnerException ?? e).Message);
        }
      }
    }

    /// <summary>
    /// Creates and starts the plug-ins loaded; one that fails is left out.
    /// </summary>
    internal static void Start()
    {
      List<Plugin> plugins = new List<Plugin>();
      foreach (Type type in s_types.Where(type => typeof(Plugin).IsAssignableFrom(type)))
      {
        try
        {
          ParameterAttribute attribute = (ParameterAttribute)Attribute.GetCustomAttribute(type, typeof(ParameterAttribute));
          Parameter param = attribute != null ? (Parameter)Activator.CreateInstance(attribute.ParameterType) : null;
          if (param != null)
            param.Read(type.FullName.ToLowerInvariant());
          plugins.Add(param != null ? (Plugin)Activator.CreateInstance(type, param) : (Plugin)Activator.CreateInstance(type));
          Trace("Start", "created " + type.FullName);
        }
        catch (Exception e)
        {
          Trace("Start", "not created " + type.FullName + ": " + (e.InnerException ?? e).Message);
        }
      }

      foreach (Plugin plugin in plugins.OrderByDescending(Priority))
      {
        try
        {
          Service[] services = (plugin.GetServices() ?? new Service[0]).Where(s => s != null).ToArray();
          lock (s_lock)
          {
            s_plugins.Add(plugin);
            s_services.AddRange(services);
          }
          Broker.Instance.Register(plugin);
          foreach (Service service in services)
            Broker.Instance.Register(service);
          plugin.Start();
          Trace("Start", "started " + plugin.GetType().FullName + " with " + services.Length.ToString() + " service(s)");
        }
        catch (Exception e)
        {
          Trace("Start", "not started " + plugin.GetType().FullName + ": " + e.Message);
        }
      }
    }

    /// <summary>
    /// Stops the plug-ins, the last started first, and parts them from the broker.
    /// </summary>
    internal static void Stop()
    {
      Plugin[] plugins;
      Service[] services;
      lock (s_lock)
      {
        plugins = s_plugins.ToArray();
        services = s_services.ToArray();
        s_plugins.Clear();
        s_services.Clear();
        s_classServices.Clear();
      }
      foreach (Plugin plugin in plugins.Reverse())
      {
        try
        {
          plugin.Stopp();
          Trace("Stop", "stopped " + plugin.GetType().FullName);
        }
        catch (Exception e)
        {
          Trace("Stop", "not stopped " + plugin.GetType().FullName + ": " + e.Message);
        }
        Broker.Instance.Unregister(plugin);
      }
      foreach (Service service in services)
        Broker.Instance.Unregister(service);
    }

    /// <summary>
    /// The option pages of the running plug-ins' parameters, each knowing the parameters it
    /// edits.
    /// </summary>
    internal static Control[] CreateOptionControls()
    {
      List<Control> pages = new List<Control>();
      foreach (Plugin plugin in Plugins)
      {
        if (plugin.Parameter == null)
          continue;
        OptionControl[] made = plugin.Parameter.CreateOptionControls() ?? new OptionControl[0];
        foreach (OptionControl page in made.Concat(OptionPages.CreateMore(plugin, made)))
        {
          page.Owner = plugin.Parameter;
          OptionPages.ShowState(plugin, page);
          pages.Add(page);
        }
      }
      return pages.ToArray();
    }

    /// <summary>
    /// The plug-in classes (not abstract, derived from Plugin or registered as a service) in the
    /// assemblies of the folder that reference this framework.
    /// </summary>
    private static IEnumerable<Type> FindPluginTypes(string sFolder)
    {
      string sFramework = typeof(Plugin).Assembly.GetName().Name;
      List<Type> types = new List<Type>();
      foreach (string sFile in Directory.GetFiles(sFolder, "*.dll"))
      {
        try
        {
          Assembly assembly = Assembly.Load(AssemblyName.GetAssemblyName(sFile));
          if (assembly.GetReferencedAssemblies().Any(name => name.Name == sFramework))
            types.AddRange(assembly.GetTypes().Where(type => type.IsClass && !type.IsAbstract && (typeof(Plugin).IsAssignableFrom(type) || IsRegisteredService(type))));
        }
        catch (Exception e)
        {
          // not an assembly, or one whose parts are missing
          Trace("Start", "skipped " + Path.GetFileName(sFile) + ": " + e.Message);
        }
      }
      return types;
    }

    private static bool IsRegisteredService(Type type)
    {
      return type.GetCustomAttributes(typeof(Siemens.PluginModel.RegisterClassExtensionAttribute), false)
        .Any(a => ((Siemens.PluginModel.RegisterClassExtensionAttribute)a).ExtensionPointId == "Siemens.PluginModel.Service");
    }

    private static int Priority(Plugin plugin)
    {
      PluginDescriptionAttribute description = (PluginDescriptionAttribute)Attribute.GetCustomAttribute(plugin.GetType(), typeof(PluginDescriptionAttribute));
      return description != null ? description.Priority : 0;
    }

    private static void Trace(string sMethod, string sText)
    {
      if (Siemens.Diagnostics.Trace.Active)
        Siemens.Diagnostics.Trace.WriteLine(sMethod + " - " + sText, "PLUGM");
    }

    private static readonly object s_lock = new object();
    private static readonly List<Plugin> s_plugins = new List<Plugin>();
    private static readonly List<Service> s_services = new List<Service>();
    private static readonly List<object> s_classServices = new List<object>();
    private static List<Type> s_types;
  }
}
