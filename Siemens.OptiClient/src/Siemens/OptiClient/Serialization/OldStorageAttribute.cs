namespace Siemens.OptiClient.Serialization
{
  using System;

  /// <summary>
  /// How a property was kept before; DONT_STORE: earlier versions kept no value, so none is
  /// looked for under its old key.
  /// </summary>
  [AttributeUsage(AttributeTargets.Property)]
  public class OldStorageAttribute : Attribute
  {
    public OldStorageAttribute(StorageRelevancy relevancy)
    {
      Relevancy = relevancy;
    }

    public StorageRelevancy Relevancy { get; private set; }
  }
}
