namespace Siemens.Communication
{
  using System;

  /// <summary>
  /// A switchable feature of a device (for example do-not-disturb); invoking it toggles it.
  /// </summary>
  public class DeviceFeature
  {
    public DeviceFeature(string sId)
    {
      Id = sId;
    }

    public string Id { get; private set; }

    public bool Checked { get; private set; }

    public event EventHandler CheckedChanged;

    public void Invoke()
    {
      Checked = !Checked;
      if (CheckedChanged != null)
        CheckedChanged(this, EventArgs.Empty);
    }
  }
}
