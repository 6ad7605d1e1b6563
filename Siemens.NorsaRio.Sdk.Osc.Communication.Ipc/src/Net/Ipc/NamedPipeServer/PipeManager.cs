/*
 * Accepts client connections on a named pipe in a loop and passes each incoming message on to a
 * listener. Start runs until listen is cleared. On each pass it drops stale pipes. If there is
 * capacity, it blocks in Connect until a client arrives, then starts the pipe, notifies the
 * connection observer and registers the pipe in Pipes by native handle. Otherwise it waits on Mre
 * for up to one second. Stop clears listen and sets Mre so a waiting Start wakes and exits. Each
 * ServerNamedPipe gets this manager as both channel manager and message listener, so messages
 * return through handleMessage.
 */
using PridaLor.Logger;
using System;
using System.Security.Principal;
using System.Threading;


namespace Siemens.Net.Ipc.NamedPipeServer
{
  /// <summary>
  /// This class managed the server named pipes used for interprocess communication
  /// </summary>
  public sealed class PipeManager : AbstractPipeManager, IChannelManager, IMessageListener
  {
    /// <summary>
    /// Target of every message passed to handleMessage; may be null, in which case messages are
    /// dropped.
    /// </summary>
    private IMessageListener messageListener;

    /// <summary>
    /// Constructor for PipeManager
    /// </summary>
    /// <param name="pipeName">name of the server pipe</param>
    /// <param name="listenerToCall">callback object solicited by pipe implementation</param>
    public PipeManager(string pipeName, IMessageListener listenerToCall, IServerConnectionObserver conObserver)
      : base(pipeName, conObserver)
    {
      this.messageListener = listenerToCall;
    }

    internal override void Start()
    {
      try
      {
        while (listen)
        {
          // Keys are copied to an array so that RemoveServerChannel calls inside the loop do not
          // disturb the iteration.
          int[] keys = new int[this.Pipes.Keys.Count];
          // there are normally about 10 keys, so copy is ok
          Pipes.Keys.CopyTo(keys, 0);
          if (this.Pipes.Keys.Count > 2)
          {
            LogDispatcher.Instance.heroic("Try to cleanup outdated instances... Current count: " + this.Pipes.Keys.Count);
          }

          foreach (int key in keys)
          {
            ServerNamedPipe pipe = (ServerNamedPipe)this.Pipes[key];
            // A pipe counts as stale when the time since its LastAction exceeds
            // PIPE_MAX_STUFFED_TIME.
            bool toDelete = (pipe != null) && DateTime.Now.Subtract(pipe.LastAction).Milliseconds > PipeManager.PIPE_MAX_STUFFED_TIME;
            // Stale pipes still waiting for a client are kept.
            if ((pipe != null) && toDelete && pipe.PipeConnection.GetState() != InterProcessConnectionState.WaitingForClient)
            {
              pipe.Listen = false;
              pipe.Stop();

              this.RemoveServerChannel(pipe.PipeConnection.NativeHandle);
            }
          }

          // The comparison is inclusive: with NumberPipes 10, a new pipe is still created when
          // numChannels is 10.
          if (this.numChannels <= this.NumberPipes)
          {
            ServerNamedPipe pipe = new ServerNamedPipe(this.PipeName, this, this);

            try
            {
              LogDispatcher.Instance.heroic("######################################################################");
              LogDispatcher.Instance.heroic("Thread " + Thread.CurrentThread.Name + " is calling blocking PIPE connect method.");
              LogDispatcher.Instance.heroic("######################################################################");

              // Blocks this thread until a client connects or an InterProcessIOException is
              // thrown.
              pipe.Connect();

              LogDispatcher.Instance.heroic("######################################################################");
              LogDispatcher.Instance.heroic("Thread " + Thread.CurrentThread.Name + " received a new client connection.");
              LogDispatcher.Instance.heroic("######################################################################");


              // Resetting LastAction keeps the fresh pipe from being judged stale on the next
              // pass.
              pipe.LastAction = DateTime.Now;
              Interlocked.Increment(ref this.numChannels);
              LogDispatcher.Instance.heroic("Increment number of channels: " + this.numChannels);

              // start listen/send pair for this connection
              pipe.Start();
              serverConnectionObserver.OnClientConnected(pipe);
              // The observer is told about the client before the pipe is added to Pipes.
              this.Pipes.Add(pipe.PipeConnection.NativeHandle, pipe);

              // Skips the wait so another connection is offered at once.
              continue;
            }
            catch (InterProcessIOException ipcE)
            {
              LogDispatcher.Instance.error("Caught InterProcessIOException {0}", ipcE);

              // On a failed connect, the channel is removed and the pipe disposed, then the loop
              // retries without waiting.
              RemoveServerChannel(pipe.PipeConnection.NativeHandle);
              pipe.Dispose();
              continue;
            }
          }

          // we have to wait until a new instance can be created
          Mre.Reset();
          // Reached only when there is no capacity; Reset makes WaitOne block for up to 1000 ms
          // unless Stop sets Mre.
          Mre.WaitOne(1000);
        }
      }
      catch (Exception e)
      {
        // Any other exception ends the accept loop permanently.
        LogDispatcher.Instance.fatal("Caught an unexpected exception. Unable to await new client connections. {0}", e);
      }
    }

    /// <summary>
    /// This method stops the pipes
    /// </summary>
    public override void Stop()
    {
      // listen is cleared before Mre is set so the woken loop sees false and exits.
      listen = false;
      Mre.Set();
      try
      {
        int[] keys = new int[this.Pipes.Keys.Count];
        // there are normally about 10 keys, so copy is ok
        Pipes.Keys.CopyTo(keys, 0);
        foreach (int key in keys)
        {
          ServerNamedPipe pipe = (ServerNamedPipe)this.Pipes[key];
          pipe.Listen = false;
        }

        // For example, 4 channels give 12 calls.
        int count = this.numChannels * 3;
        for (int i = 0; i < count; i++)
        {
          StopServerPipe();
        }

        Pipes.Clear();
        Mre.Close();
        Mre = null;
      }
      catch
      {
      }
    }

    #region IMessageListener Members

    public void handleMessage(String msg)
    {
      // Forwards the message unchanged when a listener exists.
      if (messageListener != null)
        messageListener.handleMessage(msg);
    }

    #endregion

  }
}
