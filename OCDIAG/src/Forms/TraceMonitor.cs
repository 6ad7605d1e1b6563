/*
 * Lets the user pick a log file and follow it through a TraceMonitorDataHandler, which is given
 * this form twice along with the file. The handler reports its state through the is... callbacks
 * and sends text through writeLine and writeLines. These may run on the reading thread, so every
 * control update goes through onUiThread. Start and Stop begin disabled and are enabled only by
 * those callbacks. Opening another file or closing the form closes the current handler first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using CustomUtils.Log;
using OCDIAG.Data;

namespace OCDIAG.Forms
{
    /// <summary>
    /// Shows a log file and, while started, the lines written to it later (through
    /// TraceMonitorDataHandler). Open proposes the newest file of the client's trace folder.
    /// </summary>
    public class TraceMonitor : Form, ITraceMonitorDataHandlerListener
    {
        private Button openButton;
        private Button startButton;
        private Button stopButton;
        private Label fileLabel;
        private TextBox textBox;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel statusLabel;
        /// <summary>
        /// Null until a file is opened and again after closeHandler, which is why the Start and
        /// Stop handlers check it.
        /// </summary>
        private TraceMonitorDataHandler dataHandler = null;

        public TraceMonitor()
        {
            openButton = new Button();
            startButton = new Button();
            stopButton = new Button();
            fileLabel = new Label();
            textBox = new TextBox();
            statusStrip = new StatusStrip();
            statusLabel = new ToolStripStatusLabel();

            SuspendLayout();
            openButton.Location = new Point(8, 8);
            openButton.Size = new Size(80, 25);
            openButton.Text = "Open...";
            openButton.Click += openButton_Click;
            startButton.Location = new Point(94, 8);
            startButton.Size = new Size(80, 25);
            startButton.Text = "Start";
            startButton.Enabled = false;
            startButton.Click += (sender, e) => { if (dataHandler != null) dataHandler.start(); };
            stopButton.Location = new Point(180, 8);
            stopButton.Size = new Size(80, 25);
            stopButton.Text = "Stop";
            stopButton.Enabled = false;
            stopButton.Click += (sender, e) => { if (dataHandler != null) dataHandler.stop(); };
            fileLabel.Location = new Point(270, 12);
            fileLabel.Size = new Size(510, 20);
            fileLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            textBox.Location = new Point(8, 40);
            textBox.Size = new Size(772, 480);
            textBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            textBox.Multiline = true;
            textBox.ReadOnly = true;
            textBox.ScrollBars = ScrollBars.Both;
            textBox.WordWrap = false;
            textBox.Font = new Font(FontFamily.GenericMonospace, 9F);

            statusStrip.Items.Add(statusLabel);

            Controls.Add(openButton);
            Controls.Add(startButton);
            Controls.Add(stopButton);
            Controls.Add(fileLabel);
            Controls.Add(textBox);
            Controls.Add(statusStrip);
            ClientSize = new Size(788, 550);
            Text = "Trace monitor";
            ResumeLayout(false);
            PerformLayout();

            // Closing the form releases the handler; onUiThread also drops any update that arrives
            // after disposal.
            FormClosed += (sender, e) => closeHandler();
        }

        /// <summary>
        /// Appends lines; may be called from the reading thread.
        /// </summary>
        public void writeLines(List<string> lines)
        {
            // The lines are joined with no separator, so each must carry its own line ending, or
            // it runs into the next one.
            writeLine(string.Concat(lines));
        }

        /// <summary>
        /// Appends text; may be called from the reading thread.
        /// </summary>
        public void writeLine(string line)
        {
            onUiThread(() => textBox.AppendText(line));
        }

        public void isStarted()
        {
            showState("monitoring", false, true);
        }

        public void isStopped()
        {
            showState("stopped", true, false);
        }

        public void isReading()
        {
            showState("reading...", false, false);
        }

        public void isWaitingForInput()
        {
            showState("file read; Start shows new lines", true, false);
        }

        /// <summary>
        /// canStart and canStop set the two buttons directly: for example, isStarted passes (false,
        /// true), so only Stop works, and isReading disables both while the file is read.
        /// </summary>
        private void showState(string text, bool canStart, bool canStop)
        {
            onUiThread(() =>
            {
                statusLabel.Text = text;
                startButton.Enabled = canStart;
                stopButton.Enabled = canStop;
            });
        }

        private void onUiThread(Action action)
        {
            // After disposal the update is dropped instead of touching released controls.
            if (IsDisposed)
            {
                return;
            }
            // BeginInvoke queues the action without waiting, so the reading thread is not held up
            // by the UI; if the window handle is already gone it throws InvalidOperationException,
            // which is ignored.
            if (InvokeRequired)
            {
                try
                {
                    BeginInvoke(action);
                }
                catch (InvalidOperationException)
                {
                    // the window is closing
                }
            }
            else
            {
                action();
            }
        }

        private void openButton_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Title = "Log file to monitor";
                dialog.Filter = "Log files (*.log;*.txt)|*.log;*.txt|All files (*.*)|*.*";
                MainForm mainForm = MainForm.getInstance();
                // With no main form, the folder stays null and LogFileUtils is asked for the
                // newest file with null.
                string folder = mainForm != null ? mainForm.getODCPath() : null;
                string newest = LogFileUtils.getNewestLogFile(folder);
                if (!string.IsNullOrEmpty(folder) && Directory.Exists(folder))
                {
                    dialog.InitialDirectory = folder;
                }
                // Only the file name is proposed; the dialog looks in InitialDirectory, which is
                // set only when the folder exists.
                if (newest != null)
                {
                    dialog.FileName = Path.GetFileName(newest);
                }
                if (dialog.ShowDialog(this) == DialogResult.OK)
                {
                    monitor(dialog.FileName);
                }
            }
        }

        private void monitor(string file)
        {
            // The old handler is closed before a new one is made, so only one handler is open at a
            // time.
            closeHandler();
            textBox.Clear();
            fileLabel.Text = file;
            // The handler is created last, after the box is cleared and the label set, so the text
            // it sends goes into an empty box.
            dataHandler = new TraceMonitorDataHandler(this, file, this);
        }

        private void closeHandler()
        {
            if (dataHandler != null)
            {
                dataHandler.close();
                dataHandler = null;
            }
        }
    }
}
