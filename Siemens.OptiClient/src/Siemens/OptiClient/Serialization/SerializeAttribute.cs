namespace Siemens.OptiClient.Serialization
{
  using System;

  /// <summary>
  /// Marks a property of a parameter class as kept: a value (text, number, flag, enum) is kept
  /// under the property's name; an object is kept through its own marked properties.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property)]
  public class SerializeAttribute : Attribute
  {
    public SerializeAttribute(StorageRelevancy relevancy)
    {
      Relevancy = relevancy;
    }

    public StorageRelevancy Relevancy { get; private set; }
  }
}
