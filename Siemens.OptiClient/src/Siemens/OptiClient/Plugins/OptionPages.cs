namespace Siemens.OptiClient.Plugins
{
  using System;
  using System.Collections.Generic;
  using System.Linq;
  using System.Reflection;
  using Siemens.OptiClient.Common.ComponentInfo;
  using Siemens.OptiClient.Serialization;

  /// <summary>
  /// The option pages of a plug-in that its parameters do not make themselves: each public page
  /// class of the plug-in's assembly whose constructor takes the parameters or groups of them
  /// (the values of their public properties, by type) is made with them.
  /// </summary>
  internal static class OptionPages
  {
    /// <summary>
    /// Shows on the page what fails in the provider (its info items in error), e.g. a logon the
    /// server refused.
    /// </summary>
    public static void ShowState(Plugin plugin, OptionControl page)
    {
      Providers.Provider provider = plugin as Providers.Provider;
      string[] failing = provider == null ? new string[0] : provider.InfoItems.ToArray().Where(item => item.State == ComponentStates.Error)
        .Select(item => item.ProblemText + (string.IsNullOrEmpty(item.SolutionText) ? "" : " " + item.SolutionText)).ToArray();
      if (failing.Length > 0)
        page.ShowWarning(string.Join(Environment.NewLine, failing));
    }

    public static IEnumerable<OptionControl> CreateMore(Plugin plugin, IEnumerable<OptionControl> made)
    {
      Parameter param = plugin.Parameter;
      List<object> groups = new List<object> { param };
      groups.AddRange(param.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
        .Where(p => p.GetIndexParameters().Length == 0 && !p.PropertyType.IsValueType && p.PropertyType != typeof(string))
        .Select(p => p.GetValue(param, null)).Where(v => v != null));
      HashSet<Type> madeTypes = new HashSet<Type>(made.Select(page => page.GetType()));
      foreach (Type type in plugin.GetType().Assembly.GetTypes().Where(t => t.IsPublic && !t.IsAbstract && typeof(OptionControl).IsAssignableFrom(t) && !madeTypes.Contains(t)))
      {
        foreach (ConstructorInfo constructor in type.GetConstructors())
        {
          ParameterInfo[] wanted = constructor.GetParameters();
          object[] args = wanted.Select(w => groups.FirstOrDefault(g => w.ParameterType.IsInstanceOfType(g))).ToArray();
          if (wanted.Length == 0 || args.Any(a => a == null))
            continue;
          yield return (OptionControl)constructor.Invoke(args);
          break;
        }
      }
    }
  }
}
