/*
 * Polls the machine's IP address list on a background thread while the IPC connection is
 * established, and tells registered listeners when the list changes. The single instance's
 * constructor reads the current connection state, passes it to manageObserver, then subscribes to
 * later state changes, which also go through manageObserver. That method starts the polling thread
 * on ESTABLISHED and aborts it on CLOSED, under a lock. The thread waits 15 seconds, then compares
 * the list every 30 seconds.
 */
using Siemens.NorsaRio.Sdk.Osc.Communication.Ipc.Connectionhandling;
using PridaLor.Logger;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle;
using Siemens.NorsaRio.Sdk.Osc.Odc.Common;
using Siemens.NorsaRio.Sdk.Osc.Windows;
using System;
using System.Collections;
using System.Threading;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Lifecycle
{
    public class IPAddressObserver : ConnectionStateListener
    {
        private static readonly LogDispatcher log = LogDispatcher.Instance;
        private const int STARTUP_DELAY = 15000; // 15 seconds
        private const int CHECK_DELAY = 30000; // 30 seconds
        /// <summary>
        /// Created eagerly when the type is first used, so the constructor's connection setup runs
        /// only once.
        /// </summary>
        private static readonly IPAddressObserver INSTANCE = new IPAddressObserver();
        private Thread observerThread = null;
        private ConnectionHandler connectionHandler = null;
        private ArrayList ipAddressListChangedListener = new ArrayList();
        /// <summary>
        /// True while no polling thread runs; the polling loop reads it to decide whether to keep
        /// going.
        /// </summary>
        private bool observerStopped = true;
        /// <summary>
        /// Guards the flag check and thread start or stop in manageObserver, so concurrent state
        /// changes cannot start two polling threads.
        /// </summary>
        private object locker = new object();
        /// <summary>
        /// Holds the last list seen by the poller. Because it starts empty, the first non-empty
        /// result counts as a change and notifies listeners.
        /// </summary>
        private string[] ipAddressList = new string[0];

        private IPAddressObserver()
        {
            try
            {
                connectionHandler = ConnectionHandlerFactory.getInstance();

                // Without a handler, no thread is started and no state listener is registered, so
                // the observer stays idle.
                if (connectionHandler != null)
                {
                    ConnectionStatus connectionState =
                        ConnectionStatusMapper.getInstance().mapIPCToAPIStatus(
                            connectionHandler.getConnection().getConnectionState());
                    manageObserver(connectionState);
                    // Registering after the initial manageObserver call means the state read here
                    // is handled first, then each later change.
                    connectionHandler.getConnection().addConnectionStateListener(this);
                }
            }
            catch (Exception e)
            {
                log.error("Error creating IPAddressObserver:  {0}", e);
            }
        }

        public static IPAddressObserver getInstance()
        {
            return INSTANCE;
        }

        private void manageObserver(ConnectionStatus connectionState)
        {
            lock (locker)
            {
                // States other than ESTABLISHED and CLOSED leave the thread as it is.
                switch (connectionState)
                {
                    case ConnectionStatus.ESTABLISHED:
                        if (observerStopped)
                        {
                            observerStopped = false;
                            observerThread = new Thread(runObserver);
                            observerThread.SetApartmentState(ApartmentState.MTA);
                            observerThread.Name = "IPAddressObserverThread";
                            observerThread.IsBackground = true;
                            observerThread.Start();
                        }
                        break;

                    case ConnectionStatus.CLOSED:
                        if (observerStopped == false)
                        {
                            // Setting the flag before aborting means the loop in runObserver ends
                            // at its next check even if Abort throws.
                            observerStopped = true;
                            try
                            {
                                observerThread.Abort();
                            }
                            catch (Exception e)
                            {
                            }

                            observerThread = null;
                        }

                        break;
                }
            }
        }

        public void addIPAddressListChangedListener(IPAddressChangedListener listener)
        {
            if (listener != null)
            {
                if (!ipAddressListChangedListener.Contains(listener))
                {
                    ipAddressListChangedListener.Add(listener);
                }
            }
        }

        public void removeIPAddressListChangedListener(IPAddressChangedListener listener)
        {
            ipAddressListChangedListener.Remove(listener);
        }

        private void notifyListener(string[] ipAddressList)
        {
            // Each listener is called in turn; an exception from one is logged and does not stop
            // the remaining notifications.
            for (int i = 0; i < ipAddressListChangedListener.Count; ++i)
            {
                IPAddressChangedListener listener = (IPAddressChangedListener)ipAddressListChangedListener[i];
                if (listener != null)
                {
                    try
                    {
                        listener.onIPAddressListChanged(ipAddressList);
                    }
                    catch (Exception e)
                    {
                        //catch and log exceptions raised during notifications
                        log.error("Exception received when executing customer onIPAddressListChanged() method:  {0}", e);
                    }
                }
            }
        }

        private void checkIPAddress()
        {
            bool found = false;
            bool change = false;
            try
            {
                string[] newIPaddressList = INet.retrieveIPAddressList();
                // A different count is treated as a change without comparing entries.
                if (newIPaddressList.Length != ipAddressList.Length)
                {
                    change = true;
                }
                else
                {
                    int len = newIPaddressList.Length;
                    // With equal counts, each old address is searched for among the new ones, so
                    // order does not matter. For example, old [A, B] and new [B, A] is no change,
                    // while old [A, B] and new [A, C] is a change.
                    for (int i = 0; i < len; i++)
                    {
                        found = false;
                        for (int j = 0; j < len; j++)
                        {
                            if (ipAddressList[i] == newIPaddressList[j])
                            {
                                found = true;
                            }
                        }

                        if (found == false)
                        {
                            change = true;
                        }
                    }
                }

                // The stored list is replaced on every successful poll, changed or not. If
                // retrieval throws, the old list is kept and nothing is sent.
                ipAddressList = newIPaddressList;
                if (change == true)
                {
                    //Inform listeners if IP address has changed
                    notifyListener(newIPaddressList);
                }
            }
            catch (Exception e)
            {
                log.error("Error getting IP Address:  {0}", e);
            }
        }

        private void runObserver()
        {
            //Start observer thread with initial wait time
            try
            {
                Thread.Sleep(STARTUP_DELAY);
            }
            catch (Exception e)
            {
                log.info("Thread sleep of IPAddressOvserver has been interrupted.");
            }

            // Checked only between polls, so after a stop the loop exits no later than its next
            // wake-up.
            while (!observerStopped)
            {
                checkIPAddress();

                try
                {
                    Thread.Sleep(CHECK_DELAY);
                }
                catch (Exception e)
                {
                    log.info("Thread sleep of IPAddressOvserver has been interrupted.");
                }
            }
        }

        /// <summary>
        /// Called by the connection for each state change; the IPC state is mapped to the API
        /// status before reaching manageObserver.
        /// </summary>
        public void onConnectionStateChanged(ConnectionState connectionState)
        {
            manageObserver(ConnectionStatusMapper.getInstance().mapIPCToAPIStatus(connectionState));
        }
    }
}
