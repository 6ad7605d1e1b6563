using System;

namespace Siemens.OptiClient.SharedServices
{
    //
    // Event Trigger Task that implements Task interface
    //
    public class EventTriggerTask<T> : Task
        where T : EventArgs
    {
        //
        // Task members for executing event handler (running in client's thread)
        //
        private EventTrigger<T>      handler;
        /// <summary>
        /// Event payload handed to the handler unchanged when the task runs on the worker thread.
        /// </summary>
        private T                    args;

        //
        // Initialize the task
        //
        public EventTriggerTask(EventTrigger<T> handler, T args)
        {
            this.handler    = handler;
            this.args       = args;
        }

        //
        // Handle the interface
        //
        public void Handle()
        {
            // A null handler makes the task do nothing; handler exceptions are caught and traced
            // by WorkerThread.HandleTask.
            if (handler != null)
            {
                handler(args);
            }
        }

        /// <summary>
        /// Intentionally empty: a cancelled event is simply dropped and has nobody to notify.
        /// </summary>
        public void Cancel()
        {
        }
    }
}
