/*
 * Tracks one AppShareTask run and lets a caller block until it ends. The caller stores the task
 * with setTask, starts it with RunTask and then waits in join, which polls the Completed flag.
 * Each of the three outcome callbacks logs the result, drops the task reference and sets
 * Completed, which is what releases join.
 */
using System;
using System.Threading;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Common.Scheduling;
using Siemens.NorsaRio.Sdk.Osc.Tasks;

namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    class AppShareTaskExecutionListener : TaskExecutionListener
    {
        protected static LogDispatcher log = LogDispatcher.Instance;
        private AppShareTask task;
        private readonly Object locker = new Object();

		/// <summary>
		/// Volatile and also read and written under locker through the Completed property; join's
		/// polling loop reads it from another thread than the callbacks.
		/// </summary>
		private volatile bool completed;

        public bool Completed
        {
            get
            {
                lock (locker)
                {
                    return completed;
                }
            }
            set
            {
                lock (locker)
                {
                    completed = value;
                }
            }
        }

        public void onExecutionFailed(Exception e)
		{
			log.error("The AppShareTask failed to execute. {0}", e);

            task = null;
            Completed = true;
		}


		public void onExecutionStopped(int attempts)
		{
            log.warning("The AppShareTask has been stopped after " + attempts + " attempts");

            task = null;
            Completed = true;
		}


		public void onExecutionSucceeded(Object result)
		{
			log.info("AppShareTask executed sucessfully");

            // Only for non-Lync providers is CachedMasterURL checked; a null or empty value is
            // logged as an error, but the run still counts as completed.
            if (!task.LyncProvider)
            {
                if (task.CachedMasterURL == null || task.CachedMasterURL.Equals(""))
                {
                    log.error("Failed to start web collaboration with pridalor provider, app name is null");
                }
                else
                {
                    log.info("Started web collaboration, app name: " + task.CachedMasterURL);
                }
            }
            task = null;
            Completed = true; 

		}

        public bool taskNotCreated()
        {
            return task == null ? true : false;		
        }

        public void setTask(AppShareTask t)
        {
            this.task = t;
        }

        public void RunTask()
        {
            task.run();
        }

        public void DeleteTask()
        {
            task = null;
        }

        /// <summary>
        /// Blocks the calling thread in 100 ms steps until a callback sets Completed; if none ever
        /// fires, this never returns.
        /// </summary>
        public void join()
        {
            while (!Completed)
            {
                Thread.Sleep(100);
            }
        }

        /// <summary>
        /// Returns everything after the first "?inv=" in the URL.
        /// </summary>
        private static string getSessionNumber(string url)
        {
            const string sessionTxt = "?inv=";                
            int idx = url.IndexOf(sessionTxt);
            return url.Substring(idx + sessionTxt.Length);
        }
    }
}
