using System;
using System.IO;
using OCDIAG.Properties;
using System.Threading;
using OCDIAG.Forms;
using System.Collections.Generic;

namespace OCDIAG.Data
{
    /// <summary>
    /// Handler for polling the log file and collecting the new data
    /// </summary>
    internal class TraceMonitorDataHandler
    {

        /// <summary>
        /// The thread starts in the constructor and reads the whole file at once, but lines added
        /// later go out only between start() and stop().
        /// </summary>
        private Thread _thread;
        private TraceMonitor _monitor;
        private string _file;

        private ITraceMonitorDataHandlerListener _listener;

        private volatile bool stopped = true;
        /// <summary>
        /// Both flags are written from the caller's thread and read by the polling loop without
        /// locks; they are volatile so the loop sees each change.
        /// </summary>
        private volatile bool threadStopped = false;

        public TraceMonitorDataHandler(TraceMonitor form, string file, ITraceMonitorDataHandlerListener l)
        {
            _monitor = form;
            _listener = l;

            _file = file;

            // Not marked as a background thread, so it keeps the process alive until close() ends
            // its loop.
            _thread = new Thread(new ThreadStart(getData));
            _thread.Start();

        }

        /// <summary>
        /// Starts writing new data to the monitor
        /// </summary>
        public void start() {
        	stopped = false;
        	_listener.isStarted();
        }
        
        /// <summary>
        /// Ends the polling of the thread
        /// </summary>
        public void close() 
        {
			stop();
        	threadStopped = true;
        }
        
        /// <summary>
        /// Stop writing data to textbox
        /// </summary>
        public void stop() 
        {
        	stopped = true;
        	_listener.isStopped();
        }

        /// <summary>
        /// Reads the whole file and then polls it for new lines.
        /// </summary>
        private void getData()
        {
            try
            {
                String line = "";
                int counter = 1;

                FileStream read;
                // FileShare.ReadWrite lets the file be opened while the traced process still holds
                // it open for writing.
                using(read = new FileStream(_file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {

                    StreamReader sr = new StreamReader(read);

                    List<string> l = new List<string>();

                    _listener.isReading();

                    // First we read the whole file and write the lines to the text box
                    String fill = "";
                    // The last pass reads null but still adds an entry, so fill ends up as the
                    // counter followed by an empty line.
                    while (line != null)
                    {
                        line = sr.ReadLine();
                        fill = counter.ToString() + "      " + line + Environment.NewLine;
                        l.Add(fill);

                        counter++;
                    }
                    // Remove last line here.
                    l.Remove(fill);

                    _monitor.writeLines(l);
                    _monitor.writeLine(fill);

                    _listener.isWaitingForInput();

                    // After close() sets threadStopped, the loop ends only once the inner loop has
                    // exited, which stop() inside close() makes happen.
                    while (!threadStopped)
                    {
                        // Busy-polls with no sleep while started, so one CPU core stays busy until
                        // stop() is called.
                        while (!stopped)
                        {
                            line = sr.ReadLine();

                            // If no new data, then wait here
                            if (line != null)
                            {

                                // Numbering goes on from the count reached in the first full read.
                                _monitor.writeLine(counter.ToString() + "      " + line + Environment.NewLine);

                                counter += 1;
                            }
                        }
                    }

                }

            }
            catch (Exception)
            {
            }
        }
    }
}
