/*
 * Waits on a background thread for a process to end and tells the listener when it has ended, or
 * when waiting threw. run starts the thread and returns at once. execute reports straight away if
 * the process has already exited, and otherwise blocks in WaitForExit. The listener is called on
 * that background thread.
 */
using System;
using System.Diagnostics;
using System.Threading;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common.Exception;

namespace Siemens.NorsaRio.Sdk.Osc.Tasks
{
	public class ObserveProcessTask
	{
		private static LogDispatcher log = LogDispatcher.Instance;

		private Process theProcess { get; set; }

		private IObserveListener listener { get; set; }
			
		public ObserveProcessTask(Process process, IObserveListener listener)
		{
			theProcess = process;
			this.listener = listener;
		}

		private void handleFailure(Exception e)
		{
			listener.onObservationFailed(e);
		}

		private void handleStopped(Process process)
		{
			listener.onObservationStopped();
		}

		public void run()
		{
			Thread task = new Thread(execute);
			task.SetApartmentState(ApartmentState.MTA);
			// A background thread does not keep the application alive while it waits.
			task.IsBackground = true;
			task.Start();
		}
			
		protected void execute()
		{
			try
			{
				// Exceptions from HasExited or WaitForExit, such as when no process is associated,
				// go to onObservationFailed.
				if (theProcess.HasExited) {
					handleStopped(theProcess);
				} else {
					theProcess.WaitForExit();
					handleStopped(theProcess);				
				}
			}
			catch (Exception e)
			{
				handleFailure(e);
			}
		}
	}
}
