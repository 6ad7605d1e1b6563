/*
 * Gives the client tests components to register with the event broker. StartProbe records the
 * client's start topic, TopicPublisher raises the topics that open the options dialog and shut the
 * client down, and TestTopicPublisher with ThreadSubscriber records which thread each subscription
 * runs on. PumpContext serves as a UI context that runs queued work on its own background thread.
 */
using System;
using System.Collections.Concurrent;
using System.Drawing;
using System.Threading;
using Siemens.OptiClient;
using Siemens.OptiClient.EventBroker;
using Siemens.Windows.Forms;

namespace UCClient.Tests
{
    // A component that takes the client's start topic, as a loaded part would.
    public class StartProbe
    {
        /// <summary>
        /// Set only after the other fields are written, so a test waiting on it reads them filled
        /// in.
        /// </summary>
        public readonly ManualResetEventSlim Started = new ManualResetEventSlim();
        public object Sender;
        public OptiClient.States State;
        public bool OwnIcon;

        [EventSubscription("ipc://Lifecycle/Start", ThreadOption.Publisher)]
        public void OnStarted(object sender, EventArgs e)
        {
            Sender = sender;
            State = ((OptiClient)sender).State;
            Icon icon = WindowManager.MasterForm.Icon;
            // True only when the master window has an icon that is not the stock application icon
            // and is the same object as the tray icon.
            OwnIcon = icon != null && !ReferenceEquals(icon, SystemIcons.Application)
                && ReferenceEquals(icon, WindowManager.NotifyIcon.Icon);
            Started.Set();
        }
    }

    // A component that publishes the topics the client takes.
    public class TopicPublisher
    {
        [EventPublication("configuration://Configuration/Open")]
        public event EventHandler ConfigurationOpen;

        [EventPublication("lifecycle://PridaLorClient/Shutdown")]
        public event EventHandler ClientShutdown;

        public void Open()
        {
            ConfigurationOpen?.Invoke(this, EventArgs.Empty);
        }

        public void ShutDown()
        {
            ClientShutdown?.Invoke(this, EventArgs.Empty);
        }
    }

    public class TestTopicPublisher
    {
        [EventPublication("test://UCClient.Tests/Thread")]
        internal event EventHandler Happened;

        public void Raise()
        {
            Happened?.Invoke(this, EventArgs.Empty);
        }
    }

    public class ThreadSubscriber
    {
        public Thread UiThread;
        public Thread PublisherThread;

        /// <summary>
        /// Both handlers take the same topic, so one publication shows the UI-thread and
        /// publisher-thread deliveries side by side.
        /// </summary>
        [EventSubscription("test://UCClient.Tests/Thread", ThreadOption.UserInterface)]
        private void OnUi(object sender, EventArgs e)
        {
            UiThread = Thread.CurrentThread;
        }

        [EventSubscription("test://UCClient.Tests/Thread", ThreadOption.Publisher)]
        private void OnPublisher(object sender, EventArgs e)
        {
            PublisherThread = Thread.CurrentThread;
        }
    }

    // A UI thread for the tests that need no window: runs what is sent or posted to it in order.
    public sealed class PumpContext : SynchronizationContext, IDisposable
    {
        private readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        public readonly Thread Thread;

        public PumpContext()
        {
            // The loop blocks until work is queued, runs each action in order, and ends once
            // adding is completed and the queue is drained.
            Thread = new Thread(() => { foreach (Action work in queue.GetConsumingEnumerable()) work(); });
            // A background thread does not keep the test process alive.
            Thread.IsBackground = true;
            Thread.Start();
        }

        public override void Post(SendOrPostCallback d, object state)
        {
            queue.Add(() => d(state));
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            using (var done = new ManualResetEventSlim())
            {
                // The finally sets the event even when the callback throws, so the waiting caller
                // is released.
                queue.Add(() => { try { d(state); } finally { done.Set(); } });
                done.Wait();
            }
        }

        public void Dispose()
        {
            // Lets the pump finish what is queued and end; any later Post or Send throws from Add.
            queue.CompleteAdding();
        }
    }
}
