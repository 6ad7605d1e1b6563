using System;
using System.Threading;
using System.Threading.Tasks;
using PridaLor.Connector;
using PridaLor.Logger;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Siemens.NorsaRio.Office.Common
{
    /// <summary>
    /// Checks periodically if there's a connection to the pipe, if not tries to reconnect.
    /// If the pipe is available but a new login is required or the server is not available,
    /// the configured credentials are tested to login again.
    /// If the login was possible -> restart all configured plugins
    /// </summary>
    public class ConnectionChecker
    {
        /// <summary>
        /// Delay in milliseconds before the next run. It starts at 0, so the first run raises it to
        /// 1 and waits 1 ms. From the second run on, it is replaced by ConnectionPoolingInterval
        /// before each wait.
        /// </summary>
        private int connection_timer_interval;

        /// <summary>
        /// Logger object
        /// </summary>
        private LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Serialises runs. The next run is queued while this lock is still held, so it waits here
        /// until the previous run has left.
        /// </summary>
        private object locker = new object();
        /// <summary>
        /// Cancelled by terminate or by a ThreadAbortException. It is never recreated, so once
        /// cancelled the run chain cannot be restarted.
        /// </summary>
        private CancellationTokenSource stopper = new CancellationTokenSource();

        /// <summary>
        /// The run chain starts immediately. ConnectionTimer is set first so the
        /// DirectServerConnection check does not skip the first run.
        /// </summary>
        public ConnectionChecker()
        {
            ResolveConnector.Instance.ConnectionTimer = true;

            // Dispatch the connection checker timer event
            Task.Run(Connection_timer_Elapsed);
        }

        /// <summary>
        /// This method is called to check the connection with a session manager and if a login is required. If so then
        /// a login is tried and the next run is scheduled.
        /// </summary>
        private void Connection_timer_Elapsed()
        {
            // Checked before taking the lock so a cancelled chain exits without waiting for a
            // running run.
            if (stopper.IsCancellationRequested)
                return;

            log.verbose("tick");

            lock (locker)
            {
                // increase the connection timer interval until it is higher than one
                if (connection_timer_interval < 2)
                {
                    connection_timer_interval++;
                }

                try
                {
                    if (stopper.IsCancellationRequested)
                        return;

                    // With a direct server connection, the checker only works while
                    // ConnectionTimer is set. The finally block still schedules the next run.
                    if (ResolveConnector.Instance.DirectServerConnection && !ResolveConnector.Instance.ConnectionTimer)
                        return;

                    ConfigurationData config_data_local = ConfigurationManager.Instance.LastLoadedConfiguration;
                    // This return also passes through the finally block, so runs keep being
                    // scheduled until a configuration exists.
                    if (ConfigurationManager.Instance.IsEmptyConfig(config_data_local))
                    {
                        log.warning("skipping this run because there is no configuration data set.");
                        return;
                    }

                    if (stopper.IsCancellationRequested)
                    {
                        // do nothing
                    }
                    else if (!ResolveConnector.Instance.IsPipeAvailable)
                    {
                        // If the connector isn't available try a reconnect
                        ResolveConnector.Instance.ForceNewServerConnection = true;
                        // A pipe reconnect only. The login is left to the next run, with
                        // ForceNewServerConnection already set.
                        ResolveConnector.Instance.DisconnectPipe(false);
                        ResolveConnector.Instance.ConnectPipe();
                        return;
                    }
                    else if (stopper.IsCancellationRequested)
                    {
                        // do nothing
                    }
                    else if (ResolveConnector.Instance.ForceNewServerConnection || !ResolveConnector.Instance.IsServerAvailable)
                    {
                        log.debug("trying to login...");

                        try
                        {
                            log.verbose($"testing credentials with force={true} and data={config_data_local}");

                            // The call may replace config_data_local through ref. Its result is
                            // only logged, and success is judged by IsLogged.
                            bool did_login = OpenSOANetworkAccess.testCredentials(ref config_data_local, true);
                            log.verbose($"result from testCredentials(): {did_login}");

                            // Ignore response if we should stop the task
                            if (stopper.IsCancellationRequested)
                                return;

                            // Check for successfull login with the new password
                            if (!OpenSOANetworkAccess.IsLogged())
                            {
                                log.warning("login failed");
                            }
                            else
                            {
                                log.info("login succeeded");

                                // successful logged in -> new test not required
                                ResolveConnector.Instance.ForceNewServerConnection = false;

                                // If we have a new login -> restart all configured plugins
                                reset_plugins();
                            }
                        }
                        catch (NoOSCServerConnectionException e)
                        {
                            // ForceNewServerConnection stays set, so the next run tries to log in
                            // again.
                            log.debug("NoOSCServerConnectionException. " + e.Message);

                            // do nothing -> the connection timer tries another login in the next run
                        }
                        catch (Exception e)
                        {
                            log.debug("generic exception: outlook was probably closed. " + e.Message);
                        }
                    }
                }
                catch (ThreadAbortException)
                {
                    // The runtime rethrows this exception after the catch. Cancelling makes the
                    // finally block disconnect instead of scheduling another run.
                    stopper.Cancel();
                }
                catch (Exception e)
                {
                    log.error("non fatal exception. {0}", e);
                    log.info("connection checker will continue");
                }
                finally
                {
                    // Every early return in the try block reaches this point, so each run either
                    // schedules the next one or disconnects.
                    if (stopper.IsCancellationRequested)
                    {
                        log.info("connection checker finallized");
                        ResolveConnector.Instance.DisconnectPipe(true);
                    }
                    else
                    {
                        // After the first runs the configured connection pooling interval is used.
                        if (connection_timer_interval > 1)
                        {
                            connection_timer_interval = ResolveConnector.Instance.ConnectionPoolingInterval;
                        }

                        if (stopper.IsCancellationRequested == false)
                        {
                            log.verbose("next timer will trigger in {0} milliseconds", connection_timer_interval);
                            try
                            {
                                // This blocks a pool thread for the whole interval while holding
                                // the lock. Cancellation during the wait throws here, is logged
                                // below, and no further run is queued.
                                Task.Delay(connection_timer_interval, stopper.Token).Wait();
                                Task.Run(Connection_timer_Elapsed, stopper.Token);
                            } catch (Exception te)
                            {
                                log.debug($"task exception {te}");
                            }
                        }
                    }
                }
            }

            log.verbose("leave");
        }

        /// <summary>
        /// Cancelling first stops any waiting run. A run that is still active also calls
        /// DisconnectPipe(true) in its finally block, so the pipe may be disconnected twice.
        /// Taking the lock waits until an active run has left, so no logon follows terminate.
        /// </summary>
        public void terminate()
        {
            stopper.Cancel();

            // Try to disconnect using the connector interface, no real disconnection since the client belongs to this application space.
            lock (locker)
                ResolveConnector.Instance.DisconnectPipe(true);
        }

        /// <summary>
        /// Reset all configured plugins, so they will be initialzed new.
        /// </summary>
        private void reset_plugins()
        {
            // No module is refreshed once terminate has been called.
            if (stopper.IsCancellationRequested)
                return;

            log.debug("try to restart all configured plugins after modify the configuration");
            try
            {
                // RefreshAll already logs per-module failures. This catch covers anything thrown
                // outside those.
                AddinModule.RefreshAll();
            }
            catch (Exception e)
            {
                log.error("an unexpected Exception occurred during restart all configured plugins after modify the configuration {0}", e);
            }
        }

        /// <summary>
        /// This method is used to restore the user and password that was stored with the previous design.
        /// </summary>
        /// <param name="user"></param>
        /// <param name="password"></param>
        /// <returns></returns>
        private static bool getUserAndPasswordFromFile(out string user, out string password)
        {
            // Line one of the file holds the user. Line two holds Base64 of a password protected
            // for the current user without entropy, so Cryptography.Decrypt cannot read it. Any
            // failure, including a missing file or fewer than two lines, gives false with both
            // outputs null.
            try
            {
                string[] creds = File.ReadAllLines(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                                                                @"Siemens\PridaLor\extensionsdata"), Encoding.UTF8);
                user = creds[0];

                byte[] buffer = Convert.FromBase64String(creds[1]);
                buffer = ProtectedData.Unprotect(buffer, null, DataProtectionScope.CurrentUser);
                password = Encoding.UTF8.GetString(buffer);

                return true;
            }
            catch
            {
                user = password = null;
            }
            return false;
        }
    }
}
