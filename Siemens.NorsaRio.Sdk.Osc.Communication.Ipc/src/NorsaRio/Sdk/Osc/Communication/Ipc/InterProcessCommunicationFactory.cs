/*
 * Holds two pieces of process-wide state: the lazily created InterProcessCommunicationImpl handed
 * to callers, and a registry of helper threads such as RequestHandleImpl's timeout observers. The
 * registry drops finished threads whenever a new one is added, and KillPipeThreads tears it down
 * in one go.
 */
using System;
using System.Threading;
using System.Collections.Generic;

namespace Siemens.NorsaRio.Sdk.Osc.Communication.Ipc
{
    public sealed class InterProcessCommunicationFactory
    {
        private static InterProcessCommunicationImpl instance = null;
        private static Object instanceLock = new Object();


        private static readonly object locker = new object();
        private static List<Thread> pipeThreadPool = new List<Thread>();

        public static InterProcessCommunication getInstance()
        {
            lock(instanceLock)
            { 
                if(instance == null)
                {
                    instance = new InterProcessCommunicationImpl();
                }
            }
            return instance;
        }

        private InterProcessCommunicationFactory() { }

        public static void AddToPipeThreadPool(Thread t)
        {
            
            if (t == null)
            {
                return;
            }

            // Rebuilds the registry as the new thread followed by every earlier thread that is
            // still alive, so finished threads drop out. The new thread is kept even if it has
            // already ended.
            List<Thread> aliveThreads = new List<Thread>();
            aliveThreads.Add(t);
            lock (locker)
            {
                foreach (Thread worker in pipeThreadPool)
                {
                    if (worker != null && worker.IsAlive)
                        aliveThreads.Add(worker);
                }
                pipeThreadPool.Clear();
                pipeThreadPool = aliveThreads;
            }
        }

        /// <summary>
        /// The count reflects the last rebuild, so it can include threads that have ended since
        /// then.
        /// </summary>
        public static int GetPipeThreadCount()
        {
            lock (locker)
            {
                return pipeThreadPool.Count;
            }
        }

        public static void KillPipeThreads()
        {
            lock (locker)
            {
                if (pipeThreadPool != null)
                {
                    foreach (Thread thread in pipeThreadPool)
                    {
                        // Interrupt wakes a thread blocked in Monitor.Wait, and Abort is tried as
                        // well. Errors from either are swallowed, so every thread is still
                        // attempted before the registry is cleared.
                        try { thread.Interrupt(); }
                        catch (Exception) { }
                        try { thread.Abort(); }
                        catch (Exception) { }
                    }

                    pipeThreadPool.Clear();
                }
            }

        }

    }
}
