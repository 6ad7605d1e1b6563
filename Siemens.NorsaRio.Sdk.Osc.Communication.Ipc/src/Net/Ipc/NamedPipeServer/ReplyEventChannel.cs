using System;
using System.Xml.Serialization;
using PridaLor.Logger;
using Siemens.Net.Ipc.MetaDataObjects;
using Siemens.Net.Ipc.NamedPipes;

namespace Siemens.Net.Ipc.NamedPipeServer
{
    /// <summary>
    ///    An instance of this class hosts the client written reply and event pipe 
	///    and provides a method to write any protocol messages back to the client.
	/// </summary>    
    internal sealed class ReplyEventChannel : IChannelWriter
    {
        /// <summary>
        /// Write-only-handle only the pipe.
        /// </summary>
        private ClientPipeConnection clientConnection;


        /// <summary>
        /// Connects to the client pipe at construction; a failed connect throws out of the
        /// constructor and no channel exists.
        /// </summary>
        internal ReplyEventChannel(ClientPipeConnection connectionToWrap)
        {
            this.clientConnection = connectionToWrap;
            // Immediately establish client connection.
            LogDispatcher.Instance.prolix("Connect to the given ClientPipeConnection.");
            this.clientConnection.Connect();
        }

        #region Write
        /// <exception cref="InterProcessIOException">thrown, if any failur occurs while communcation with the Pipe</exception>
        /// <param name="xmlMsg"></param>
        public void Write(string xmlMsg)
        {
            if (this.clientConnection != null)
            {
                try
                {
                    this.clientConnection.Write(xmlMsg);
                }
                catch (Exception e)
                {
                    InterProcessIOException ioe = e as InterProcessIOException;
                    // Error 232 is logged at a lower level and not as an error; in every case the
                    // exception is swallowed, so callers never see write failures.
                    if (ioe != null && ioe.ErrorCode == 232)
                    {
                        LogDispatcher.Instance.prolix("The pipe is being closed. (" + ioe.ErrorCode + ")");
                    }
                    else
                    {
                        LogDispatcher.Instance.error("Caught an unexpected exception while sending out a reply or an event. {0}", e);
                    }
                }
            }
            else
            {
                LogDispatcher.Instance.error("ReplyEventChannel lost its ClientPipeConnection instance. Unable to proceed.");
            }
        }
        #endregion Write

        /// <summary>
        /// Close Pipe
        /// </summary>
        internal void Close()
        {
            try
            {
                // Throws on an already disposed connection, so a second Close is logged instead of
                // failing twice.
                this.clientConnection.CheckIfDisposed();
                this.clientConnection.Close();
                this.clientConnection.Dispose();
            }
            catch
            {
                LogDispatcher.Instance.error("Unable to close reply connection.");
            }
        }
    } // Class ReplyEventChannel
}
