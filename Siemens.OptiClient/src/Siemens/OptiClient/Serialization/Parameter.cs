namespace Siemens.OptiClient.Serialization
{
  using System;
  using System.Globalization;
  using System.Reflection;

  /// <summary>
  /// A plug-in's parameters. The host reads the kept values of the [Serialize] properties when
  /// it creates them; Write keeps the current values; the option pages edit them.
  /// </summary>
  public abstract class Parameter
  {
    /// <summary>
    /// The option pages that edit these parameters; none unless the class has some.
    /// </summary>
    public virtual OptionControl[] CreateOptionControls()
    {
      return new OptionControl[0];
    }

    /// <summary>
    /// Keeps the current values under the parameters' key.
    /// </summary>
    public virtual void Write()
    {
      if (StorageKey == null)
        return;
      Write(this, StorageKey);
      Config.Config.Save();
    }

    /// <summary>
    /// The key the values are kept under (the plug-in class's full name in lower case); set by
    /// the host, which then reads them.
    /// </summary>
    internal string StorageKey { get; private set; }

    internal void Read(string sKey)
    {
      StorageKey = sKey;
      Read(this, sKey);
    }

    private static void Read(object target, string sKey)
    {
      foreach (PropertyInfo property in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
      {
        SerializeAttribute serialize = Kept(property);
        if (serialize == null)
          continue;
        string sPropertyKey = sKey + "/" + property.Name.ToLowerInvariant();
        if (!IsValue(property.PropertyType))
        {
          object value = property.GetValue(target, null);
          if (value != null)
            Read(value, sPropertyKey);
          continue;
        }
        string sValue = Config.Config.GetString(sPropertyKey, null);
        OldKeyAttribute oldKey = (OldKeyAttribute)Attribute.GetCustomAttribute(property, typeof(OldKeyAttribute));
        OldStorageAttribute oldStorage = (OldStorageAttribute)Attribute.GetCustomAttribute(property, typeof(OldStorageAttribute));
        if (sValue == null && oldKey != null && (oldStorage == null || oldStorage.Relevancy != StorageRelevancy.DONT_STORE))
          sValue = Config.Config.GetString(oldKey.Key, null);
        if (sValue == null || !property.CanWrite)
          continue;
        try
        {
          Type type = property.PropertyType;
          property.SetValue(target, type.IsEnum ? Enum.Parse(type, sValue) : System.Convert.ChangeType(sValue, type, CultureInfo.InvariantCulture), null);
        }
        catch (Exception e)
        {
          // a value that no longer fits leaves the default
          if (Siemens.Diagnostics.Trace.Active)
            Siemens.Diagnostics.Trace.WriteLine("Read - " + sPropertyKey + " = '" + sValue + "' not taken: " + e.Message, "PARAM");
        }
      }
    }

    private static void Write(object source, string sKey)
    {
      foreach (PropertyInfo property in source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
      {
        if (Kept(property) == null || !property.CanRead)
          continue;
        string sPropertyKey = sKey + "/" + property.Name.ToLowerInvariant();
        object value = property.GetValue(source, null);
        if (value == null)
          continue;
        if (IsValue(property.PropertyType))
          Config.Config.SetString(sPropertyKey, System.Convert.ToString(value, CultureInfo.InvariantCulture));
        else
          Write(value, sPropertyKey);
      }
    }

    private static SerializeAttribute Kept(PropertyInfo property)
    {
      SerializeAttribute serialize = (SerializeAttribute)Attribute.GetCustomAttribute(property, typeof(SerializeAttribute));
      return serialize != null && serialize.Relevancy != StorageRelevancy.DONT_STORE && property.GetIndexParameters().Length == 0 ? serialize : null;
    }

    private static bool IsValue(Type type)
    {
      return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(DateTime);
    }
  }
}
