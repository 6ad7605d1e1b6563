/*
 * Runs the same accept loop as the one-way manager, but for request/response pipes. Each
 * ServerNamedPipeBiDirection receives this manager as channel manager and request handler.
 * Requests come back through HandleRequest together with an IChannelWriter, so the wrapped handler
 * can reply on the same channel. Start waits on Mre only when capacity is exhausted. A failed
 * connect goes straight to the next pass. Stop tolerates a null Mre and logs failures instead of
 * swallowing them silently.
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
  public sealed class PipeManagerBiDirection : AbstractPipeManager, IChannelManagerBiDirection, IRequestHandler
  {
    /// <summary>
    /// Receives every request; HandleRequest does not check it, so a null handler causes a
    /// NullReferenceException there.
    /// </summary>
    private IRequestHandler requestHandler;

    /// <summary>
    /// Constructor for PipeManagerBiDirection
    /// </summary>
    /// <param name="pipeName">name of the server pipe</param>
    /// <param name="handlerToCall">callback object solicited by pipe implementation</param>
    public PipeManagerBiDirection(string pipeName, IRequestHandler handlerToCall, IServerConnectionObserver conObserver) :
      base(pipeName, conObserver)
    {
      requestHandler = handlerToCall;
    }

    internal override void Start()
    {
      try
      {
        while (listen)
        {
          // The snapshot of keys lets stale entries be removed while iterating.
          int[] keys = new int[this.Pipes.Keys.Count];
          // there are normally about 10 keys, so copy is ok
          Pipes.Keys.CopyTo(keys, 0);
          if (this.Pipes.Keys.Count > 2)
          {
            LogDispatcher.Instance.heroic("Try to cleanup outdated instances... Current count: " + this.Pipes.Keys.Count);
          }

          foreach (int key in keys)
          {
            ServerNamedPipeBiDirection pipe = (ServerNamedPipeBiDirection)this.Pipes[key];
            // Same staleness rule as the one-way manager, reusing
            // PipeManager.PIPE_MAX_STUFFED_TIME.
            bool toDelete = (pipe != null) && DateTime.Now.Subtract(pipe.LastAction).Milliseconds > PipeManager.PIPE_MAX_STUFFED_TIME;
            if ((pipe != null) && toDelete && pipe.PipeConnection.GetState() != InterProcessConnectionState.WaitingForClient)
            {
              pipe.Listen = false;
              pipe.Stop();

              this.RemoveServerChannel(pipe.PipeConnection.NativeHandle);
            }
          }

          // With NumberPipes 10, the check still passes at numChannels 10.
          if (this.numChannels <= this.NumberPipes)
          {
            LogDispatcher.Instance.heroic("Yes, there is enough capacity for an additional client connection.");
            ServerNamedPipeBiDirection pipe = new ServerNamedPipeBiDirection(this.PipeName, this, this);

            try
            {
              LogDispatcher.Instance.heroic("######################################################################");
              LogDispatcher.Instance.heroic("Thread " + Thread.CurrentThread.Name + " is calling blocking PIPE connect method.");
              LogDispatcher.Instance.heroic("######################################################################");

              // Blocks until a client connects; the catch below handles connection failures.
              pipe.Connect();

              LogDispatcher.Instance.heroic("######################################################################");
              LogDispatcher.Instance.heroic("Thread " + Thread.CurrentThread.Name + " opened a new client connection.");
              LogDispatcher.Instance.heroic("######################################################################");

              pipe.LastAction = DateTime.Now;
              // numChannels is incremented atomically, and the log line then reads the updated
              // value.
              Interlocked.Increment(ref this.numChannels);
              LogDispatcher.Instance.heroic("Increment number of channels: " + this.numChannels);

              LogDispatcher.Instance.heroic("Invoke client connection listener.");

              pipe.Start();
              // Unlike the one-way manager, the observer is not called here; the pipe is only
              // started and registered.
              this.Pipes.Add(pipe.PipeConnection.NativeHandle, pipe);

              continue;
            }
            catch (InterProcessIOException ipcE)
            {
              LogDispatcher.Instance.error("Caught InterProcessIOException {0}", ipcE);

              // Without a continue, control reaches the end of the loop body, and since the wait
              // is only in the else branch, the next connect is attempted immediately.
              RemoveServerChannel(pipe.PipeConnection.NativeHandle);
              pipe.Dispose();
            }
          }
          else
          {
            LogDispatcher.Instance.warning("No, there is not enough capacity for an additional client connection");
            // we have to wait until a new instance can be created
            Mre.Reset();
            // Waits up to one second for Stop or a timeout before checking capacity again.
            Mre.WaitOne(1000);
          }

        }
      }
      catch (Exception e)
      {
        // Any unexpected exception stops accepting new clients for good.
        LogDispatcher.Instance.fatal("Caught an unexpected exception. Unable to await new client connections. {0}", e);
      }
    }

    /// <summary>
    /// This method stops the pipes
    /// </summary>
    public override void Stop()
    {
      listen = false;

      try
      {
        // Mre is null after an earlier Stop, so the check lets Stop run twice without throwing.
        if (Mre != null)
        {
          Mre.Set();
        }

        int[] keys = new int[this.Pipes.Keys.Count];
        // there are normally about 10 keys, so copy is ok
        Pipes.Keys.CopyTo(keys, 0);
        foreach (int key in keys)
        {
          // The as cast yields null for entries of another type or missing values, which are
          // logged rather than thrown.
          ServerNamedPipeBiDirection pipe = this.Pipes[key] as ServerNamedPipeBiDirection;
          if (pipe != null)
          {
            pipe.Listen = false;
          }
          else
          {
            LogDispatcher.Instance.error("Unable to stop server named pipe");
          }
        }

        // Calls StopServerPipe three times per counted channel; for example, 2 channels give 6
        // calls.
        int count = this.numChannels * 3;
        for (int i = 0; i < count; i++)
        {
          StopServerPipe();
        }

        Pipes.Clear();
        if (Mre != null)
        {
          Mre.Close();
        }

        // Clearing the reference marks the event as released for the null checks above.
        Mre = null;
      }
      catch (Exception exp)
      {
        // Errors are logged, so a partial shutdown leaves a trace.
        LogDispatcher.Instance.error("Caught an unexpec ted exception while trying to stop IPC communication. {0}", exp);
      }
    }

    public void HandleRequest(IChannelWriter channel, string request)
    {
      // Delegates directly, keeping the channel so the handler's reply goes back to the same
      // client.
      requestHandler.HandleRequest(channel, request);
    }

    public void HandleRequest(IChannelWriter channel, string request, string clientIdentifier)
    {
      // Same delegation, also passing the client identifier.
      requestHandler.HandleRequest(channel, request, clientIdentifier);
    }
  }
}
