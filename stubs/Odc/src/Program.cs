// Stands in for the desktop client ODC (Elmerio.PridaLor.exe): the peer the SDK talks to over named pipes.
using System;
using System.Threading;
using Siemens.Net.Ipc.NamedPipeServer;

namespace Odc
{
    /// <summary>
    /// Starts the ODC request pipe and serves SDK clients until "quit" is read from the console or
    /// the process is ended. "limited on" / "limited off" on the console: the client loses / regains
    /// its UC server.
    /// Arguments: [--user &lt;own user id&gt;]
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// The pipe the SDK connects to (PipeConnectionImpl.PIPE_NAME_SEND); the pipe layer adds the
        /// user suffix.
        /// </summary>
        public const string REQUEST_PIPE_NAME = "ODCRequestChannel";

        public static int Main(string[] args)
        {
            OdcState state = new OdcState(Environment.UserName);
            for (int i = 0; i < args.Length - 1; i++)
            {
                if (args[i] == "--user")
                {
                    state.OwnUserId = args[i + 1];
                }
            }

            OdcRequestHandler handler = new OdcRequestHandler(state);
            PipeManagerBiDirection pipeManager = new PipeManagerBiDirection(REQUEST_PIPE_NAME, handler, handler);
            pipeManager.Initialize();
            Console.WriteLine("ODC stand-in ready: pipe " + REQUEST_PIPE_NAME + ", user " + state.OwnUserId);
            Console.Out.Flush();

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                if (line.Trim() == "quit")
                {
                    pipeManager.Stop();
                    return 0;
                }
                if (line.Trim().StartsWith("limited "))
                {
                    handler.SetLimitedMode(line.Trim() == "limited on");
                }
            }
            // No console input (started in the background): serve until the process is ended.
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
