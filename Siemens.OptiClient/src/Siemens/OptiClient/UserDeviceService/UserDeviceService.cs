/*
 * Abstract base for the service that holds the user's devices and named device lists and which of
 * them is preferred for calls. Callers add, update, delete and read devices and lists through the
 * abstract methods, several of which take arrays so many items change in one call. A provider
 * implements them against its server and reports each change through the protected On methods,
 * which all go through the one private Raise helper. The preferred device is typed BaseDevice, so
 * it may be a single DeviceInfo or a NamedDeviceList.
 */
namespace Siemens.OptiClient.UserDeviceService
{
  using System;
  using Siemens.OptiClient.Plugins;
  using Siemens.OptiClient.Plugins.Services;

  /// <summary>
  /// The user's devices and named device lists, and which of them takes the calls (the preferred
  /// device); a provider keeps them with its server and tells the changes by the events.
  /// </summary>
  public abstract class UserDeviceService : Service
  {
    protected UserDeviceService(Plugin plugin, string sId, string sText)
      : base(plugin, sId, sText)
    {
    }

    /// <summary>
    /// Each event carries a single item although the add, update and delete methods take arrays;
    /// how a batch maps to events is up to the provider.
    /// </summary>
    public event EventHandler<PreferredDeviceEventArgs> PreferredDeviceChanged;
    public event EventHandler<PreferredDeviceEventArgs> PreferredDeviceChanging;
    public event EventHandler<DeviceListEventArgs> DeviceAdded;
    public event EventHandler<DeviceListEventArgs> DeviceUpdated;
    public event EventHandler<DeviceListEventArgs> DeviceDeleted;
    public event EventHandler<NamedDeviceListsEventArgs> NamedDeviceListAdded;
    public event EventHandler<NamedDeviceListsEventArgs> NamedDeviceListUpdated;
    public event EventHandler<NamedDeviceListsEventArgs> NamedDeviceListDeleted;

    public abstract string[] ValidateDevice(DeviceInfo device);
    public abstract string[] ValidateNamedDeviceList(NamedDeviceList namedDeviceList);
    public abstract DeviceInfo GetVoiceMailDevice();
    public abstract void AddDevices(DeviceInfo[] devInfoList);
    /// <summary>
    /// Unlike AddDevices, the single-item add can also make the new device preferred in the same
    /// call; AddNamedDeviceList has the same flag.
    /// </summary>
    public abstract void AddDevice(DeviceInfo devInfo, bool bSetAsPreferred);
    public abstract void DeleteDevices(DeviceInfo[] devInfoList);
    public abstract DeviceInfo[] GetAllDevices();
    public abstract BaseDevice GetPreferredDevice();
    public abstract BaseDevice GetPreferredDeviceForOutgoingCall();
    public abstract DeviceInfo GetSoftphoneDevice();
    public abstract bool IsSoftphoneInboundPrefDevice();
    /// <summary>
    /// The preferred device can be set overall or separately for incoming and outgoing calls; each
    /// setter takes a BaseDevice, so a named list is accepted too.
    /// </summary>
    public abstract void SetPreferredDevice(BaseDevice baseDev);
    public abstract void SetPreferredDeviceForIncomingCall(BaseDevice baseDev);
    public abstract void SetPreferredDeviceForOutgoingCall(BaseDevice baseDev);
    public abstract void UpdateDevices(DeviceInfo[] devInfoList);
    public abstract void AddNamedDeviceList(NamedDeviceList namedDeviceList, bool setAsPreferred);
    public abstract void AddNamedDeviceLists(NamedDeviceList[] namedDeviceLists);
    public abstract void DeleteNamedDeviceLists(NamedDeviceList[] namedDeviceLists);
    public abstract NamedDeviceList[] GetAllNamedDeviceLists();
    public abstract void UpdateNamedDeviceLists(NamedDeviceList[] namedDeviceLists);

    /// <summary>
    /// Overriding any On method lets a provider act before, after or instead of notifying
    /// subscribers.
    /// </summary>
    protected virtual void OnPreferredDeviceChanged(PreferredDeviceEventArgs e)
    {
      Raise(PreferredDeviceChanged, e);
    }

    protected virtual void OnPreferredDeviceChanging(PreferredDeviceEventArgs e)
    {
      Raise(PreferredDeviceChanging, e);
    }

    protected virtual void OnDeviceAdded(DeviceListEventArgs e)
    {
      Raise(DeviceAdded, e);
    }

    protected virtual void OnDeviceUpdated(DeviceListEventArgs e)
    {
      Raise(DeviceUpdated, e);
    }

    protected virtual void OnDeviceDeleted(DeviceListEventArgs e)
    {
      Raise(DeviceDeleted, e);
    }

    protected virtual void OnNamedDeviceListAdded(NamedDeviceListsEventArgs e)
    {
      Raise(NamedDeviceListAdded, e);
    }

    protected virtual void OnNamedDeviceListUpdated(NamedDeviceListsEventArgs e)
    {
      Raise(NamedDeviceListUpdated, e);
    }

    protected virtual void OnNamedDeviceListDeleted(NamedDeviceListsEventArgs e)
    {
      Raise(NamedDeviceListDeleted, e);
    }

    /// <summary>
    /// Shared by all eight On methods. The event's delegate is passed in as a parameter, so the
    /// null test and the call use the same value; with no subscribers nothing happens. The sender
    /// is always this service.
    /// </summary>
    private void Raise<T>(EventHandler<T> handler, T e) where T : EventArgs
    {
      if (handler != null)
        handler(this, e);
    }
  }
}
