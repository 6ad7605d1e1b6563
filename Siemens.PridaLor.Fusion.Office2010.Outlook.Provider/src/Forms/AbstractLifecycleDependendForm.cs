using PridaLor.Logger;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using System;
using System.Windows.Forms;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Provider.Forms
{
	/// <summary>
	/// Base form that subscribes to lifecycle events on construction. It keeps enabled in step with
	/// connection availability and calls refresh on each change.
	/// </summary>
	public class AbstractLifecycleDependendForm : Form, IPridaLorLifecycleEventListener
	{
		private static readonly LogDispatcher log = LogDispatcher.Instance;

		private PridaLorLifecycleManager lifecycleManager;

		protected bool enabled;

		public AbstractLifecycleDependendForm()
		{
			try
			{
				lifecycleManager = PridaLorLifecycleManager.getInstance();
				// The form starts with the current availability; later events keep it in step.
				enabled = lifecycleManager.isPridaLorAvailable();
				lifecycleManager.addLifecycleEventListener(this);
			}
			catch (Exception e)
			{
				// A failed registration leaves the form permanently disabled, because no lifecycle
				// events will reach it.
				log.error("Caught an unexpected Exception during construction of a Form. {0}", new object[1]
				{
					e
				});
				enabled = false;
				lifecycleManager = null;
			}
		}

		public void onPridaLorAvailable()
		{
			enabled = true;
			// Derived forms override refresh to update their controls. It is called after the flag
			// changes, so isPridaLorAvailable already returns the new state.
			refresh();
		}

		public void onPridaLorUnavailable()
		{
			enabled = false;
			refresh();
		}

		protected bool isPridaLorAvailable()
		{
			return enabled;
		}

		protected virtual void refresh()
		{
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && lifecycleManager != null)
			{
				lifecycleManager.removeLifecycleEventListener(this);
				lifecycleManager = null;
			}
			base.Dispose(disposing);
		}

		public void onLimitedModeChangedStatus()
		{
		}
	}
}
