/*
 * Shows a borderless splash window on its own background thread and closes it when a watched
 * process is found, when Stop is called, or after 30 seconds. ShowSplashScreen stores the text and
 * delay in static fields and starts a thread that runs ShowForm, which builds the form and runs
 * its message loop. The constructor then starts CheckProcessBackground on the thread pool to poll
 * for the process named through SetProcessName. The static fields carry all coordination between
 * these threads. Closing is marshalled onto the form's thread through CloseForm, and
 * CloseFormInternal resets that state so a new splash can start.
 */
using System;
using System.Drawing;

namespace Siemens.NorsaRio.Office.Common
{
    public partial class SplashForm : System.Windows.Forms.Form
    {
        private delegate void CloseDelegate();

        private static PridaLor.Logger.LogDispatcher log = PridaLor.Logger.LogDispatcher.Instance;

        private static string _processName = null;
        private static bool _stop = false;
        private static SplashForm _splashForm = null;
        private static string _text = null;
        private static int _delay = 0;

        public SplashForm()
        {
            InitializeComponent();
            Util.ResetControlToCulture(this, Util.OutlookUILang);

            StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            // Centres the form horizontally and places it 80 pixels above vertical centre: on a
            // screen 1080 high with the form 99 high, (1080 - 99) / 2 = 490, minus 80 gives a Top
            // of 410.
            Top = (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height - Height) / 2 - 80;
            Left = (System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width - Width) / 2;
            Loading.Image = Resources.AddinResources.loading;
            // ShowSplashScreen sets _text before starting the thread, so the constructor reads the
            // text for this splash.
            Message.Text = _text;
            // check process in background thread
            System.Threading.ThreadPool.QueueUserWorkItem(o => CheckProcessBackground());
        }

        /* <summary>
        * Shows the splash screen on another thread.
        * </summary>
        * <param name="text">
        * The text showed on the splash screen
        * </param>
        * <param name="delay">
        * The time (in milliseconds) to wait on the new thread before showing the screen. Returns immediately after the thread has been started.
        * </param>
        */
        public static void ShowSplashScreen(string text, int delay = 0)
        {
            // _splashForm is assigned only in ShowForm after the delay, so this check sees only a
            // form that has already been constructed.
            if (_splashForm != null)
                return;

            _text = text;
            _delay = delay;
            // Clears a Stop left over from an earlier splash; otherwise ShowForm would return at
            // once without showing anything.
            _stop = false;
            try
            {
                System.Threading.Thread thread = new System.Threading.Thread(ShowForm) { IsBackground = true };
                thread.SetApartmentState(System.Threading.ApartmentState.MTA);
                thread.Start();
            }
            catch (Exception ex)
            {
                log.error("Error while initializing thread {0}", ex);
            }
        }

        public static void SetProcessName(string processName)
        {
            // A name set before the form exists is dropped, so it must be set once the splash is
            // up; the polling loop reads _processName on every pass.
            if (_splashForm == null)
                return;

            _processName = processName;
        }

        public static void Stop()
        {
            // The flag is only polled: ShowForm checks it after its delay and the polling loop
            // checks it every 50 ms, so the form closes shortly after this call returns, not
            // during it.
            System.Threading.Thread.Sleep(500);
            _stop = true;
        }

        private static void ShowForm()
        {
            // wait before creating the dlg
            if (_delay > 0) System.Threading.Thread.Sleep(_delay);
            if (_stop) return;
            try
            {
                _splashForm = new SplashForm();

                // Application.Run blocks this thread in the form's message loop until the form is
                // closed.
                System.Windows.Forms.Application.Run(_splashForm);
            }
            catch (Exception ex)
            {
                log.error("Error while running application {0}", ex);
            }
        }

        public static void CloseForm()
        {
            if (_splashForm == null)
                return;
            try
            {
                // invoke x thread
                if (_splashForm.InvokeRequired)
                    _splashForm.Invoke((System.Windows.Forms.MethodInvoker)(() => CloseFormInternal()));
                else
                {
                    // Even on the form's own thread, the close goes through Invoke.
                    _splashForm.Invoke(new CloseDelegate(CloseFormInternal));
                }
            }
            catch (Exception ex)
            {
                log.error("Error while close form {0}", ex);
            }
        }

        private static void CloseFormInternal()
        {
            try
            {
                _splashForm.Close();
                // Resets the shared state so that ShowSplashScreen can start a new splash. _delay
                // is not reset, nor _stop: ShowSplashScreen clears it, and a splash still in its
                // delay must see the Stop that closed this form.
                _splashForm = null;
                _processName = null;
                _text = null;
            }
            catch (Exception ex)
            {
                log.error("Error while close form internal {0}", ex);
            }
        }

        private void drawBorder()
        {
            try
            {
                using (Pen p = new Pen(Color.LightGray))
                {
                    using (Graphics g = CreateGraphics())
                    {
                        // Width - 1 and Height - 1 keep the right and bottom edges inside the
                        // drawable area of the borderless form.
                        g.DrawRectangle(p, new Rectangle(0, 0, Width - 1, Height - 1));
                    }
                }
            }
            catch (Exception ex)
            {
                log.error("Error while draws a rectangle {0}", ex);
            }
        }

        private void CheckProcessBackground()
        {
            System.Diagnostics.Stopwatch watch = System.Diagnostics.Stopwatch.StartNew();
            try
            {
                const int MAXTIMEWAIT = 30 * 1000; // max wait
                // The loop ends on Stop or after 30 seconds, and in either case the finally block
                // closes the form.
                while (!_stop && watch.ElapsedMilliseconds < MAXTIMEWAIT)
                {
                    // Each pass ends in a 50 ms sleep, so the timeout allows about 600 checks.
                    if (!string.IsNullOrEmpty(_processName))
                        if (isProcessRunning(_processName))
                        {
                            // so this is not immediately closed after process start
                            for (int i = 0; i < 20 && !_stop; i++)
                                System.Threading.Thread.Sleep(50);
                            // The return still runs the finally block, so the form closes about
                            // one second after the process is found, or sooner if Stop is called.
                            return;
                        }

                    System.Threading.Thread.Sleep(50);
                }
            }
            catch (Exception ex)
            {
                log.error("Error while and sleep {0}", ex);
            }
            finally
            {
                watch.Stop();
                // CloseForm calls Invoke, which needs a window handle; if the handle does not
                // exist yet, the code waits 500 ms for the form to load first.
                if (IsHandleCreated)
                    CloseForm();
                else
                {
                    // allow window loading then close it
                    System.Threading.Thread.Sleep(500);
                    CloseForm();
                }
            }
        }

        private bool isProcessRunning(string processName)
        {
            try
            {
                // check if the process itself is running
                string name = System.IO.Path.GetFileNameWithoutExtension(processName);
                if (AddinUtil.GetProcess(name, null) != null)
                    return true;

                // check for a fastclient process joined to the session named after "_i_"
                int indexOf = name.IndexOf("_i_") + 3;
                // IndexOf returns -1 when "_i_" is absent, which gives 2 and fails this check; a
                // name ending in "_i_" gives a value equal to Length and is skipped as well. For
                // "session_i_4711": 7 + 3 = 10, so trunc is "4711" and the arguments are
                // "/join:4711".
                if (indexOf >= 3 && indexOf < name.Length)
                {
                    string trunc = name.Substring(indexOf, name.Length - indexOf);

                    string arguments = "/join:" + trunc;
                    if (AddinUtil.GetProcess("fastclient", arguments) != null)
                        return true;
                }
            }
            catch (Exception ex)
            {
                log.error("Error while check if process is running {0}", ex);
            }
            // Errors are logged and give false, so the polling loop keeps waiting.
            return false;
        }

        private void WebCollaborationSplash_Activated(object sender, EventArgs e)
        {
            // Keeps the splash above other windows once it has been activated.
            TopMost = true;
        }

        private void WebCollaborationSplash_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            drawBorder();
        }
    }
}
