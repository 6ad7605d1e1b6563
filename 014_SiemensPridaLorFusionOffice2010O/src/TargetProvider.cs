/*
 * Keeps one shared cache of the devices, device lists and preferred target reported by the target
 * delegate, and passes each change on to registered TargetEventListener objects. Lifecycle
 * callbacks drive it. start registers for PridaLor availability, and onPridaLorAvailable launches
 * a TargetInformationTask. That task's listener fills the caches, subscribes MyTargetEventAdapter
 * to the delegate and announces the preferred target. After that, delegate events update the
 * caches in small steps under devicesLock or deviceListsLock, then notify listeners under
 * targetEventListenerLock. setPreferredTarget runs a SetTargetTask after stopping any pending one,
 * and onPridaLorUnavailable stops the tasks and detaches from the delegate.
 */
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Target;
using Siemens.NorsaRio.Sdk.Osc.Tasks;
using System;
using System.Collections.Generic;
using System.Linq;
using PridaLor.Logger;
using Siemens.PridaLor.Fusion.Office2010.Outlook.MTSupport;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Provider
{
	public class TargetProvider : IProvider, IPridaLorLifecycleEventListener
	{
		private PridaLorLifecycleManager lifecycleManager;
		/// <summary>
		/// Makes onPridaLorAvailable and onPridaLorUnavailable act only on a real change of state.
		/// It is reset to false if launching the info task throws, so the next availability event
		/// tries again.
		/// </summary>
		private bool initialized = false;
		/// <summary>
		/// Created eagerly, and the constructor is private, so getInstance is the only way in and
		/// every caller shares one cache and one listener list.
		/// </summary>
		private static readonly TargetProvider INSTANCE = new TargetProvider();

		private TargetDelegate targetDelegate;
		/// <summary>
		/// Device cache keyed by device ID. It stays null until the first successful info fetch, so
		/// callers can tell "no data yet" from an empty set. Every insert in this class uses
		/// getID() as the key.
		/// </summary>
		private Dictionary<string, Device> devices;
		private object devicesLock = new object();
		/// <summary>
		/// Device-list cache, with the same null-until-fetched rule and getID() keys as devices.
		/// </summary>
		private Dictionary<string, DeviceList> deviceLists;
		private object deviceListsLock = new object();
		/// <summary>
		/// Last known preferred target. It is written by the info task listener and by the
		/// delegate's onPreferredTargetChanged event, and it is read without a lock.
		/// </summary>
		private PreferredTarget preferredTarget;
		/// <summary>
		/// Non-null while an info fetch is pending. The task listener clears it on success, failure
		/// or stop, which lets updateTargetInfo and onPridaLorAvailable launch another fetch.
		/// </summary>
		private TargetInformationTask targetInfoTask;
		private object targetInfoTaskLock = new object();
		private SetTargetTask setTargetTask;
		private object setTargetTaskLock = new object();
		/// <summary>
		/// Holds the task references as they were when the array was last built, so stopTargetTasks
		/// rebuilds it before use.
		/// </summary>
		private Task[] targetTasks;
		private TargetInfoTaskListener targetInfoTaskListener;
		private SetTargetTaskListener setTargetTaskListener;
		private MyTargetEventAdapter myTargetEventAdapter;
		/// <summary>
		/// Guarded by targetEventListenerLock. addTargetEventListener keeps nulls and duplicates
		/// out of it.
		/// </summary>
		private List<TargetEventListener> targetEventListeners;
		private object targetEventListenerLock = new object();

		protected LogDispatcher log = LogDispatcher.Instance;

		public static TargetProvider getInstance()
		{
			return INSTANCE;
		}

		private TargetProvider()
		{
			// Both task fields are still null at this point, so this array holds two nulls until
			// stopTargetTasks rebuilds it.
			targetTasks = new Task[] { targetInfoTask, setTargetTask };
			targetEventListeners = new List<TargetEventListener>();
		}

		/// <summary>
		/// Calling this twice does no harm, because a non-null lifecycleManager marks the provider
		/// as started. The task listeners and the delegate adapter are created before registering,
		/// so they exist before any lifecycle callback can use them.
		/// </summary>
		public void start()
		{
			log.info("Start Target Provider");
			if (lifecycleManager == null)
			{
				targetInfoTaskListener = new TargetInfoTaskListener(this);
				setTargetTaskListener = new SetTargetTaskListener(this);
				myTargetEventAdapter = new MyTargetEventAdapter(this);
				lifecycleManager = PridaLorLifecycleManager.getInstance();
				lifecycleManager.addLifecycleEventListener(this);
			}
		}

		/// <summary>
		/// Only unregisters and drops the listener objects. Running tasks, the delegate
		/// subscription and the cached data are left as they are, and a later start creates fresh
		/// listener objects.
		/// </summary>
		public void stop()
		{
			log.info("Stop Target Provider");
			if (lifecycleManager != null)
			{
				lifecycleManager.removeLifecycleEventListener(this);
				lifecycleManager = null;
				targetInfoTaskListener = null;
				setTargetTaskListener = null;
				myTargetEventAdapter = null;
			}
		}

		/// <summary>
		/// Starts a fresh info fetch unless one is pending; a call while targetInfoTask is set does
		/// nothing. Results come back through TargetInfoTaskListener, not through this method.
		/// </summary>
		public void updateTargetInfo()
		{
			log.info("Update Presence Info");

			try
			{
				if (targetInfoTask == null)
				{
					targetInfoTask = new TargetInformationTask(targetInfoTaskListener);
					targetInfoTask.run();
				}
			}
			catch (Exception ex)
			{
				log.error("Error while starting tasks {0}", ex);
			}
		}

		/// <summary>
		/// A null argument is ignored. Any pending SetTargetTask is told to stop before the new
		/// task replaces it in setTargetTask. The log line resolves the name from the cache and
		/// shows null for an unknown ID.
		/// </summary>
		public void setPreferredTarget(PreferredTarget preferredTarget)
		{
			if (preferredTarget != null)
			{
				log.info("Set Preferred Target to '" + getTargetName(preferredTarget.getOutgoingTargetID()) + "'");
				try
				{
					lock (setTargetTaskLock)
					{
						// Stop pending SelectTarget task if it exists.
						if (setTargetTask != null)
						{
							setTargetTask.stop();
						}
					}
					setTargetTask = new SetTargetTask(preferredTarget, setTargetTaskListener);
					setTargetTask.run();
				}
				catch (Exception ex)
				{
					log.error("Exception while setting preferred target {0}", ex);
					// Clearing the field after a failure means a later call finds no task left
					// over from this failed request to stop.
					setTargetTask = null;
				}
			}
		}

		/// <summary>
		/// Returns only the cached value. It is null until a fetch succeeds or the delegate reports
		/// a change, and setPreferredTarget never writes it, so a new choice shows up here only
		/// once the delegate reports it.
		/// </summary>
		public PreferredTarget getPreferredTarget()
		{
			return preferredTarget;
		}

		/// <summary>
		/// Returns a shallow copy taken under devicesLock, so callers can iterate it while events
		/// change the cache; the Device objects themselves are shared. Null means nothing has been
		/// fetched yet.
		/// </summary>
		public Dictionary<string, Device> getDevices()
		{
			Dictionary<string, Device> result = null;
			if (devices != null)
			{
				lock (devicesLock)
				{
					// Making a copy
					result = new Dictionary<string, Device>(devices);
				}
			}
			return result;
		}

		/// <summary>
		/// Same copy and null rules as getDevices, applied to device lists.
		/// </summary>
		public Dictionary<string, DeviceList> getDeviceLists()
		{
			Dictionary<string, DeviceList> result = null;
			if (deviceLists != null)
			{
				lock (deviceListsLock)
				{
					// Making a copy
					result = new Dictionary<string, DeviceList>(deviceLists);
				}
			}
			return result;
		}

		/// <summary>
		/// Scans the values for a matching ID instead of indexing by key. Because every insert is
		/// keyed by getID(), the result is the same as a key lookup. Returns null when nothing has
		/// been fetched or the ID is unknown.
		/// </summary>
		public Device getDevice(string deviceId)
		{
			Device result = null;
			if (devices != null)
			{
				lock (devicesLock)
				{
					foreach (Device device in devices.Values)
					{
						if (device.getID() == deviceId)
						{
							result = device;
							break;
						}
					}
				}
			}
			return result;
		}

		public DeviceList getDeviceList(string deviceListId)
		{
			DeviceList result = null;
			if (deviceLists != null)
			{
				lock (deviceListsLock)
				{
					foreach (DeviceList deviceList in deviceLists.Values)
					{
						if (deviceList.getID() == deviceListId)
						{
							result = deviceList;
							break;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// True once any fetch has succeeded. The caches are never set back to null, so this stays
		/// true after PridaLor becomes unavailable.
		/// </summary>
		public bool isTargetInfoAvailable()
		{
			return (devices != null || deviceLists != null);
		}

		/// <summary>
		/// Devices are searched first, then device lists. A device of subtype AUTOPILOT, MOBILE,
		/// PRIDALOR_MOBILE or WORK yields a fixed localized name from AddinResources, so a WORK
		/// device named "Desk 12" returns DeviceWorkPhoneName. Other devices return their own
		/// getName(). Returns null if the ID is in neither cache.
		/// </summary>
		public string getTargetName(string targetId)
		{
			string result = null;

			if (devices != null)
			{
				lock (devicesLock)
				{
					Device device = devices.Values.Where(t => t.getID() == targetId).FirstOrDefault();
					if (device != null)
					{
						// Return device name only if it is an AutoPilot device, which means "Phone"
						if (device.getSubType() == DeviceSubType.AUTOPILOT)
						{
							result = AddinResources.DeviceAutoPilotName;
						}
						else if (device.getSubType() == DeviceSubType.MOBILE)
						{
							result = AddinResources.DeviceMobileName;
						}
						else if (device.getSubType() == DeviceSubType.PRIDALOR_MOBILE)
						{
							result = AddinResources.DevicePridalorMobile;
						}
						else if (device.getSubType() == DeviceSubType.WORK)
						{
							result = AddinResources.DeviceWorkPhoneName;
						}
						else
						{
							result = device.getName();
						}
					}
				}
			}
			// Device lists are checked only when no device matched, so a device wins if a device
			// and a list share an ID.
			if ((result == null) && (deviceLists != null))
			{
				lock (deviceListsLock)
				{
					foreach (DeviceList deviceList in deviceLists.Values)
					{
						if (deviceList.getID() == targetId)
						{
							result = deviceList.getName();
							break;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Reverse lookup by exact string match, with devices searched before device lists. It
		/// compares against getName(), not the resource names getTargetName returns for typed
		/// devices, so those display names find no ID here. If names repeat, the first match in
		/// dictionary order wins.
		/// </summary>
		public string getTargetId(string targetName)
		{
			string result = null;

			if (devices != null)
			{
				lock (devicesLock)
				{
					foreach (Device device in devices.Values)
					{
						if (device.getName().Equals(targetName))
						{
							result = device.getID();
							break;
						}
					}
				}
			}
			if ((result == null) && (deviceLists != null))
			{
				lock (deviceListsLock)
				{
					foreach (DeviceList deviceList in deviceLists.Values)
					{
						if (deviceList.getName().Equals(targetName))
						{
							result = deviceList.getID();
							break;
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Besides registering, this replays the current preferred target, if there is one, to the
		/// new listener alone. Existing listeners get nothing.
		/// </summary>
		public void addTargetEventListener(TargetEventListener listener)
		{
			lock (targetEventListenerLock)
			{
				if (listener != null && !targetEventListeners.Contains(listener))
				{
					log.info("Add Target event listener: " + listener.ToString());

					targetEventListeners.Add(listener);

					// If Preferred Target already exists then notify the listener by a separated thread to avoid deadlock, because the
					// listener can add new hooks which is waiting to the thread which calls this method.
					if (preferredTarget != null)
					{
						// The listener is passed as the state object, and
						// notifySingleTargetEventListener casts it back.
						ThreadHelper.getInstance().runInBackground(nameof(TargetProvider) + "." + nameof(notifySingleTargetEventListener), notifySingleTargetEventListener, listener);
					}
				}
			}
		}

		// This methods notifyes single listener.
		private void notifySingleTargetEventListener(object listener)
		{
			// Check the Preferred Target again. If it still exists, then nothing has changed and it can report to the listener.
			if (preferredTarget != null)
			{
				// A state object that is not a TargetEventListener casts to null, and then nothing
				// is sent.
				TargetEventListener targetEventListener = listener as TargetEventListener;
				if (targetEventListener != null)
				{
					log.info("Notify single Target event listener about the Preferred Target: '" + getTargetName(preferredTarget.getOutgoingTargetID()) + "'");
					try
					{
						// Runs on the background thread without targetEventListenerLock held, so
						// the callback may register further listeners through
						// addTargetEventListener.
						targetEventListener.onPreferredTargetChanged(preferredTarget);
					}
					catch (Exception ex)
					{
						log.error(ex.Message);
					}
				}
			}
		}

		public void removeTargetEventListener(TargetEventListener listener)
		{
			if (listener != null)
			{
				lock (targetEventListenerLock)
				{
					log.info("Remove Target event listener: " + listener.ToString());

					targetEventListeners.Remove(listener);
				}
			}
		}

		// This method notifyes all listeners about the Preferred Target changes
		private void notifyTargetEventListenerOnPreferredTargetChanged(PreferredTarget preferredTarget)
		{
			// Holds targetEventListenerLock for the whole notification, so add and remove calls
			// from other threads wait until every listener returns. The log line calls
			// getTargetName, which takes devicesLock and then deviceListsLock while this lock is
			// held.
			lock (targetEventListenerLock)
			{
				log.info("Notify single Target event listener about the Preferred Target changes: '" + getTargetName(preferredTarget.getOutgoingTargetID()) + "'");

				foreach (TargetEventListener targetEventListener in targetEventListeners)
				{
					if (targetEventListener != null)
					{
						// Don't prevent notifing other listeners, even if one of them is failed 
						try
						{
							targetEventListener.onPreferredTargetChanged(preferredTarget);
						}
						catch (Exception ex)
						{
							log.error("Caught an unexpected exception while notifying single Target event listener about Preferred Target changes {0}", ex);
						}
					}
				}
			}
		}

		/// <summary>
		/// Every device and list notifier follows this pattern. Each listener receives the same
		/// array the delegate delivered, and an exception from one listener is logged without
		/// skipping the rest.
		/// </summary>
		private void notifyTargetEventListenerOnDeviceAdded(Device[] devices)
		{
			lock (targetEventListenerLock)
			{
				log.info("Notify Target event listeners about added devices");

				foreach (TargetEventListener targetEventListener in targetEventListeners)
				{
					if (targetEventListener != null)
					{
						// Don't prevent notifing other listeners, even if one of them is failed 
						try
						{
							targetEventListener.onDeviceAdded(devices);
						}
						catch (Exception ex)
						{
							log.error("Caught an unexpected exception while notifying all all target event listeners about added devices {0}", ex);
						}
					}
				}
			}
		}

		private void notifyTargetEventListenerOnDeviceChanged(Device[] changedDevices)
		{
			lock (targetEventListenerLock)
			{
				log.info("Notify Target event listeners about changed devices");

				foreach (TargetEventListener targetEventListener in targetEventListeners)
				{
					if (targetEventListener != null)
					{
						// Don't prevent notifing other listeners, even if one of them is failed 
						try
						{
							targetEventListener.onDeviceChanged(changedDevices);
						}
						catch (Exception ex)
						{
							log.error("Caught an unexpected exception while notifying all all target event listeners about changed devices {0}", ex);
						}
					}
				}
			}
		}

		private void notifyTargetEventListenerOnDeviceDeleted(Device[] deletedDevices)
		{
			lock (targetEventListenerLock)
			{
				log.info("Notify Target event listeners about deleted devices");

				foreach (TargetEventListener targetEventListener in targetEventListeners)
				{
					if (targetEventListener != null)
					{
						// Don't prevent notifing other listeners, even if one of them is failed 
						try
						{
							targetEventListener.onDeviceDeleted(deletedDevices);
						}
						catch (Exception ex)
						{
							log.error("Caught an unexpected exception while notifying all all target event listeners about deleted devices {0}", ex);
						}
					}
				}
			}
		}

		private void notifyTargetEventListenerOnDeviceListAdded(DeviceList[] deviceLists)
		{
			lock (targetEventListenerLock)
			{
				log.info("Notify Target event listeners about added device lists");

				foreach (TargetEventListener targetEventListener in targetEventListeners)
				{
					if (targetEventListener != null)
					{
						// Don't prevent notifing other listeners, even if one of them is failed 
						try
						{
							targetEventListener.onDeviceListAdded(deviceLists);
						}
						catch (Exception ex)
						{
							log.error("Caught an unexpected exception while notifying all all target event listeners about added device lists {0}", ex);
						}
					}
				}
			}
		}

		private void notifyTargetEventListenerOnDeviceListChanged(DeviceList[] changedDeviceLists)
		{
			lock (targetEventListenerLock)
			{
				log.info("Notify Target event listeners about changed device lists");

				foreach (TargetEventListener targetEventListener in targetEventListeners)
				{
					if (targetEventListener != null)
					{
						// Don't prevent notifing other listeners, even if one of them is failed 
						try
						{
							targetEventListener.onDeviceListChanged(changedDeviceLists);
						}
						catch (Exception ex)
						{
							log.error("Caught an unexpected exception while notifying all all target event listeners about changed device lists {0}", ex);
						}
					}
				}
			}
		}

		private void notifyTargetEventListenerOnDeviceListDeleted(DeviceList[] deletedDeviceLists)
		{
			lock (targetEventListenerLock)
			{
				log.info("Notify Target event listeners about deleted device lists");

				foreach (TargetEventListener targetEventListener in targetEventListeners)
				{
					if (targetEventListener != null)
					{
						// Don't prevent notifing other listeners, even if one of them is failed 
						try
						{
							targetEventListener.onDeviceListDeleted(deletedDeviceLists);
						}
						catch (Exception ex)
						{
							log.error("Caught an unexpected exception while notifying all all target event listeners about deleted device lists {0}", ex);
						}
					}
				}
			}
		}

		/// <summary>
		/// Rebuilds the array from the current fields, so it stops whichever tasks are pending now
		/// and skips null entries. The fields are not cleared here; clearing them is left to the
		/// task listeners.
		/// </summary>
		private void stopTargetTasks()
		{
			log.info("Stop Target tasks");

			targetTasks = new Task[] { targetInfoTask, setTargetTask };
			foreach (Task task in targetTasks)
			{
				if (task != null)
				{
					task.stop();
				}
			}
		}

		#region Implementation of IPridaLorLifecycleEventListener
		/// <summary>
		/// Acts only on a change from unavailable to available. It launches the info fetch unless
		/// one is pending.
		/// </summary>
		public void onPridaLorAvailable()
		{
			if (initialized == false)
			{
				initialized = true;
				log.info("PridaLorAvailable");
				try
				{
					if (targetInfoTask == null)
					{
						// Get target info
						targetInfoTask = new TargetInformationTask(targetInfoTaskListener);
						targetInfoTask.run();
					}
				}
				catch (Exception ex)
				{
					initialized = false;
					log.error("Error while starting tasks {0}", ex);
				}
			}
		}

		/// <summary>
		/// Detaching the adapter stops further incremental events, and clearing targetDelegate lets
		/// the next successful fetch subscribe again. The cached devices, lists and preferred
		/// target are kept.
		/// </summary>
		public void onPridaLorUnavailable()
		{
			if (initialized == true)
			{
				initialized = false;
				log.info("PridaLorUnavailable");
				try
				{
					// Cancel whatever we are trying to do due to we left PridaLor
					stopTargetTasks();
					if (targetDelegate != null)
					{
						targetDelegate.removeTargetEventListener(myTargetEventAdapter);
						targetDelegate = null;
					}
				}
				catch (Exception ex)
				{
					initialized = false;
					log.error("Error while exit task {0}", ex);
				}
			}
		}

		public void onLimitedModeChangedStatus()
		{
		}
		#endregion

		// Target information listener
		private class TargetInfoTaskListener : TaskExecutionListener
		{
			protected static LogDispatcher log = LogDispatcher.Instance;
			private TargetProvider parent = null;
			public TargetInfoTaskListener(TargetProvider parent)
			{
				this.parent = parent;
			}

			// Execution error 
			public void onExecutionFailed(Exception ex)
			{
				log.error("Execution has failed {0}", ex);
				// Clearing the slot lets updateTargetInfo or onPridaLorAvailable start a new
				// fetch.
				parent.targetInfoTask = null;
			}

			// Stop before finishing all the execution 
			public void onExecutionStopped(int attempts)
			{
				// This is more like a normal case
				log.warning("The task has been stopped after " + attempts + " attempts");
				parent.targetInfoTask = null;
			}

			// Successfully completed. 
			public void onExecutionSucceeded(object result)
			{
				try
				{
					log.info("Target information successfully retrieved");
					// The result must be a TargetInformationTaskData. Any other type throws here,
					// gets logged, and leaves the caches and preferred target untouched.
					TargetInformationTaskData targetInfo = (TargetInformationTaskData)result;
					parent.preferredTarget = targetInfo.getPreferredTarget();
					lock (parent.devicesLock)
					{
						// The whole cache is replaced, not merged, so devices missing from this
						// result disappear. Capacity is the reported count, and if an ID repeats,
						// the last entry is kept.
						parent.devices = new Dictionary<string, Device>(targetInfo.getTargets().getDevices().Length);
						foreach (Device device in targetInfo.getTargets().getDevices())
						{
							parent.devices[device.getID()] = device;
							log.info(device.ToString());
						}
					}
					lock (parent.deviceListsLock)
					{
						parent.deviceLists = new Dictionary<string, DeviceList>(targetInfo.getTargets().getDeviceLists().Length);
						foreach (DeviceList deviceList in targetInfo.getTargets().getDeviceLists())
						{
							parent.deviceLists[deviceList.getID()] = deviceList;
							log.info(deviceList.ToString());
						}
					}
					// The delegate subscription is made only while no delegate is held, and only
					// after both caches are non-null. This guarantees that the adapter's updates
					// never meet a null dictionary.
					if (parent.targetDelegate == null)
					{ // installing listener
						parent.targetDelegate = TargetDelegateFactory.getInstance();
						parent.targetDelegate.addTargetEventListener(parent.myTargetEventAdapter);
					}
					// Listeners hear about the preferred target after every successful fetch, even
					// when it has not changed.
					parent.notifyTargetEventListenerOnPreferredTargetChanged(parent.preferredTarget);
				}
				catch (Exception ex)
				{
					log.error("Exception after target execution {0}", ex);
				}
				// This runs after the catch as well, so a result that failed to process still
				// frees the slot for the next fetch.
				parent.targetInfoTask = null;
			}
		} // TargetInfoTaskListener

		// Set Preferred Target listner
		private class SetTargetTaskListener : TaskExecutionListener
		{
			protected static LogDispatcher log = LogDispatcher.Instance;
			private TargetProvider parent = null;
			public SetTargetTaskListener(TargetProvider parent)
			{
				this.parent = parent;
			}

			// Execution error 
			public void onExecutionFailed(Exception ex)
			{
				// Uses the same lock setPreferredTarget takes when it stops a pending task.
				lock (parent.setTargetTaskLock)
				{
					log.error("Execution has failed {0}", ex);
					parent.setTargetTask = null;
				}
			}

			// Stop before finishing all the execution 
			public void onExecutionStopped(int attempts)
			{
				lock (parent.setTargetTaskLock)
				{
					log.warning("The task has been stopped after " + attempts + " attempts");
					parent.setTargetTask = null;
				}
			}

			// Successfully completed. 
			public void onExecutionSucceeded(object result)
			{
				lock (parent.setTargetTaskLock)
				{
					// Success only logs and frees the slot. The cached preferredTarget changes
					// only through the delegate's onPreferredTargetChanged event or a new info
					// fetch, not from this result.
					PreferredTarget preferredTarget = (PreferredTarget)result;
					log.info("The preferred target has been set to " + preferredTarget.ToString());
					parent.setTargetTask = null;
				}
			}
		} // SetTargetTaskListener

		// Listener for Target delegate messages
		private class MyTargetEventAdapter : TargetEventAdapter
		{
			protected static LogDispatcher log = LogDispatcher.Instance;
			private TargetProvider parent = null;
			public MyTargetEventAdapter(TargetProvider parent)
			{
				this.parent = parent;
			}

			public override void onDeviceAdded(Device[] devices)
			{
				log.info("DeviceAdded event received");

				try
				{
					lock (parent.devicesLock)
					{
						foreach (Device device in devices)
						{
							// The indexer overwrites an entry with the same ID, so re-adding a
							// known device replaces it instead of throwing. Listeners are notified
							// after devicesLock is released.
							parent.devices[device.getID()] = device;
							log.info(device.ToString());
						}
					}

					parent.notifyTargetEventListenerOnDeviceAdded(devices);
				}
				catch (Exception ex)
				{
					log.error("Unexpected exception {0}", ex);
				}
			}

			public override void onDeviceChanged(Device[] changedDevices)
			{
				log.info("DeviceChanged event received");

				try
				{
					lock (parent.devicesLock)
					{
						foreach (Device changedDevice in changedDevices)
						{
							// Delete the previous items of the same devices
							Device previousDevice = null;
							// Removing the old entry and inserting under the same ID leaves
							// exactly one entry per ID. An ID not yet in the cache is simply
							// added, so a change for device "A" that was never added still lands
							// in the cache.
							foreach (Device device in parent.devices.Values)
							{
								if (device.getID() == changedDevice.getID())
								{
									previousDevice = device;
									break;
								}
							}
							if (previousDevice != null)
							{
								parent.devices.Remove(previousDevice.getID());
							}
							parent.devices[changedDevice.getID()] = changedDevice;
							log.info(changedDevice.ToString());
						}
					}

					parent.notifyTargetEventListenerOnDeviceChanged(changedDevices);
				}
				catch (Exception ex)
				{
					log.error("Unexpected exception {0}", ex);
				}
			}

			public override void onDeviceDeleted(Device[] deletedDevices)
			{
				log.info("DeviceDeleted event received");

				try
				{
					lock (parent.devicesLock)
					{
						foreach (Device device in deletedDevices)
						{
							// Dictionary.Remove on an unknown ID does nothing, so deletions of
							// devices that were never cached still reach the listeners.
							parent.devices.Remove(device.getID());
							log.info(device.ToString());
						}
					}

					parent.notifyTargetEventListenerOnDeviceDeleted(deletedDevices);
				}
				catch (Exception ex)
				{
					log.error("Unexpected exception {0}", ex);
				}
			}

			public override void onDeviceListAdded(DeviceList[] deviceLists)
			{
				log.info("DeviceListAdded event received");

				try
				{
					lock (parent.deviceListsLock)
					{
						foreach (DeviceList deviceList in deviceLists)
						{
							// As with devices, a known ID is overwritten and listeners are
							// notified only after the lock is released.
							parent.deviceLists[deviceList.getID()] = deviceList;
							log.info(deviceList.ToString());
						}
					}

					parent.notifyTargetEventListenerOnDeviceListAdded(deviceLists);
				}
				catch (Exception ex)
				{
					log.error("Unexpected exception {0}", ex);
				}
			}

			public override void onDeviceListChanged(DeviceList[] changedDeviceLists)
			{
				log.info("DeviceListChanged event received");

				try
				{
					lock (parent.deviceListsLock)
					{
						foreach (DeviceList changedDeviceList in changedDeviceLists)
						{
							// Delete the previous items of the same device list
							DeviceList previousDeviceList = null;
							// The same find, remove and reinsert step as onDeviceChanged, applied
							// to device lists.
							foreach (DeviceList deviceList in parent.deviceLists.Values)
							{
								if (deviceList.getID() == changedDeviceList.getID())
								{
									previousDeviceList = deviceList;
									break;
								}
							}
							if (previousDeviceList != null)
							{
								parent.deviceLists.Remove(previousDeviceList.getID());
							}
							parent.deviceLists[changedDeviceList.getID()] = changedDeviceList;
							log.info(changedDeviceList.ToString());
						}
					}

					parent.notifyTargetEventListenerOnDeviceListChanged(changedDeviceLists);
				}
				catch (Exception ex)
				{
					log.error("Unexpected exception {0}", ex);
				}
			}

			public override void onDeviceListDeleted(DeviceList[] deletedDeviceLists)
			{
				log.info("DeviceListDeleted event received");

				try
				{
					lock (parent.deviceListsLock)
					{
						foreach (DeviceList deviceList in deletedDeviceLists)
						{
							// An unknown ID is ignored by Remove, and the full array is still
							// forwarded.
							parent.deviceLists.Remove(deviceList.getID());
							log.info(deviceList.ToString());
						}
					}

					parent.notifyTargetEventListenerOnDeviceListDeleted(deletedDeviceLists);
				}
				catch (Exception ex)
				{
					log.error("Unexpected exception {0}", ex);
				}
			}

			public override void onPreferredTargetChanged(PreferredTarget preferredTarget)
			{
				log.info("PreferredTargetChanged event received");

				try
				{
					// The value is cached before notifying, so listeners that call
					// getPreferredTarget from their callback already see the new value. This write
					// takes no lock.
					parent.preferredTarget = preferredTarget;

					parent.notifyTargetEventListenerOnPreferredTargetChanged(preferredTarget);
				}
				catch (Exception ex)
				{
					log.error("Unexpected exception {0}", ex);
				}
			}
		} // MyTargetEventAdapter
	}
}
