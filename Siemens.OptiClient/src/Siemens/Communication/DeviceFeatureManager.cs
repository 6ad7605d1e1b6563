/*
 * Keeps a device's features in a list guarded by a lock. Features hands out a copy, and Add raises
 * FeatureAdded after the lock is released, so handlers run without holding it.
 */
namespace Siemens.Communication
{
  using System;
  using System.Collections.Generic;

  /// <summary>
  /// The features of a device; it tells when one is added.
  /// </summary>
  public class DeviceFeatureManager
  {
    public event EventHandler<DeviceFeatureEventArgs> FeatureAdded;

    public DeviceFeature[] Features
    {
      get
      {
        lock (m_features)
          return m_features.ToArray();
      }
    }

    public void Add(DeviceFeature feature)
    {
      lock (m_features)
        m_features.Add(feature);
      if (FeatureAdded != null)
        FeatureAdded(this, new DeviceFeatureEventArgs(feature));
    }

    private readonly List<DeviceFeature> m_features = new List<DeviceFeature>();
  }
}
