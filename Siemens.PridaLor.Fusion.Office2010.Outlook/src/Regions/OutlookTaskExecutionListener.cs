using System;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Regions
{
    /// <summary>
    /// Holds the one task a region button runs at a time. The task is dropped when it ends, so
    /// the button can start the next one.
    /// </summary>
    public class OutlookTaskExecutionListener : TaskExecutionListener
    {
        protected static global::PridaLor.Logger.LogDispatcher log = global::PridaLor.Logger.LogDispatcher.Instance;

        public delegate void TaskFinishedDelegate();
        public event TaskFinishedDelegate OnAppShareTaskFinished;

        private Task task;

        public bool taskNotCreated()
        {
            return task == null;
        }

        public void setTask(Task task)
        {
            this.task = task;
        }

        public void RunTask()
        {
            task.run();
        }

        public void DeleteTask()
        {
            task = null;
        }

        public void onExecutionSucceeded(object result)
        {
            finished();
        }

        public void onExecutionFailed(Exception exception)
        {
            log.error("Task failed {0}", exception);
            finished();
        }

        public void onExecutionStopped(int attempts)
        {
            log.warning("Task stopped after " + attempts + " attempts");
            finished();
        }

        private void finished()
        {
            DeleteTask();
            OnAppShareTaskFinished?.Invoke();
        }
    }
}
