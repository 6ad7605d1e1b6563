/*
 * Carries the device feature that a FeatureAdded event reports.
 */
namespace Siemens.Communication
{
  using System;

  public class DeviceFeatureEventArgs : EventArgs
  {
    public DeviceFeatureEventArgs(DeviceFeature feature)
    {
      Feature = feature;
    }

    public DeviceFeature Feature { get; private set; }
  }
}
