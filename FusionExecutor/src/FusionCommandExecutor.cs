/*
 * Turns a command line into one execution task run in this process, and treats short argument
 * lists as a possible URI launch first. execute() strips a scheme such as tel: or im: from the
 * last argument and cleans the number. It then rewrites executorArgs through executeSelected or
 * executeMakeChat into a command plus an address. Next it reads the command, the optional lang=,
 * custom= and mode= arguments and a command argument, and creates a task type by name through
 * reflection. The -registerurischeme switches instead write per-user registry entries for the
 * listed schemes, and every path through execute() ends by calling exit on the UI manager.
 */
using PridaLor.Logger;
using System;
using System.Windows.Forms;

namespace Siemens.NorsaRio.Sdk.Osc.Executor
{
    /// <summary>
    /// For usage with standard windows API
    /// </summary>
    public class FusionCommandExecutor : IPhoneNumberSelectionCallback
    {
        private static LogDispatcher log = LogDispatcher.Instance;

        /// <summary>
        /// Read and rewritten in place during parsing; executeSelected and executeMakeChat replace
        /// it with a new two-element array that the later command parsing consumes.
        /// </summary>
        private String[] executorArgs;  // stores argument list of executor
        private String cmd;             // stores operation
        private String cmdArg;          // stores argument for operation
        /// <summary>
        /// custom, locale and mode stay null unless a matching prefixed argument is found, and are
        /// passed to the task constructor as they are.
        /// </summary>
        private String custom = null;   // stores arguments for call-specific arguments
        private String locale = null;   // stores locality to use during run of executor
        private String mode = null;     // stores mode to use during run of executor

        public FusionCommandExecutor()
        {
        }

        public void execute(String[] args)
        {
            // Cleared by the two registration branches, so that an exception raised during a
            // registration run is only logged and shows no error dialog.
            bool showMessage = true;

            try
            {
                // Store parameters for later use
                executorArgs = args;

                log.info("FusionCommandExecutor.execute() called with Args[" + string.Join(", ", executorArgs) + "], Length of args =" + executorArgs.Length);

                #region get external dial string and try to dial this number

    #region workaround No.007 using GUI to make call when FusionExecutor is called without a number
                // With no arguments, a dialog opens and receives this object as its callback, so a
                // selection can replace executorArgs through executeSelected.
                if ((executorArgs == null) || (executorArgs.Length == 0))
                {
                    UIManagerWinForms.getInstance().showMakeCallDialog(this);

                    // Checked again after the dialog, because cancelSelection leaves executorArgs
                    // unchanged. When nothing was chosen the method returns here, and the finally
                    // block still calls exit.
                    if ((executorArgs == null) || (executorArgs.Length == 0))
                    {
                        log.info("Abort FusionCommandExecutor.execute(), as there are no arguments available.");
                        return;
                    }
                }
    #endregion

                // Only lists of fewer than four arguments are treated as a possible URI launch,
                // and the last argument is taken as the dial string. It is lowercased, so every
                // later scheme and switch comparison is case-insensitive.
                if (executorArgs.Length < 4)
                {
                    bool isVoice = false;
                    bool isChat = false;

                    string dialString = executorArgs[executorArgs.Length - 1];
                    dialString = dialString.ToLower();

                    #region register as URI scheme

                    // IndexOf(...) == 0 means the argument starts with the switch. Each scheme is
                    // registered without overriding an existing user choice, and the method then
                    // returns without running any task.
                    if (dialString.IndexOf("-registerurischeme") == 0)
                    {
                        log.info("FusionCommandExecutor.execute() found tag: <-registerurischeme>");
                        showMessage = false;
                        RegisterUriScheme("tel");
                        RegisterUriScheme("dial");
                        RegisterUriScheme("dialto");
                        RegisterUriScheme("im");
                        RegisterUriScheme("chat");
                        RegisterUriScheme("chatto");
                        RegisterUriScheme("xmpp");
                        RegisterUriScheme("pridalor");
                        return;
                    }

                    // Same eight schemes as above, but the UserChoice Progid is overwritten even
                    // when the user has already picked another handler.
                    if (dialString.IndexOf("-forceregisterurischeme") == 0)
                    {
                        log.info("FusionCommandExecutor.execute() found tag: <-forceregisterurischeme>");
                        showMessage = false;
                        RegisterUriScheme("tel", true);
                        RegisterUriScheme("dial", true);
                        RegisterUriScheme("dialto", true);
                        RegisterUriScheme("im", true);
                        RegisterUriScheme("chat", true);
                        RegisterUriScheme("chatto", true);
                        RegisterUriScheme("xmpp", true);
                        RegisterUriScheme("pridalor", true);
                        return;
                    }
                    #endregion

                    // When the scheme and the number arrive as separate arguments, for example
                    // ["tel:", "12345"], the two are joined into "tel:12345" so that the prefix
                    // checks below match.
                    if (executorArgs.Length > 1)
                    {
                        string protocol = executorArgs[executorArgs.Length - 2];
                        protocol = protocol.ToLower();
                        if (protocol == "tel:" || protocol == "dial:" || protocol == "dialto:" || protocol == "im:" || protocol == "chat:" || protocol == "chatto:" || protocol == "pridalor:")
                        {
                            dialString = protocol + dialString;
                            log.info("FusionCommandExecutor.execute() found detected wrong space between protocol and dial string. Set dial string as: <" + dialString + ">");
                        }
                    }

                    // Percent-escapes are decoded before the prefix checks, so "tel:%2b4989"
                    // becomes "tel:+4989".
                    if (dialString.IndexOf("%") >= 0)
                    {
                        log.info("FusionCommandExecutor.execute() remove invalid html codes");
                        dialString = Uri.UnescapeDataString(dialString);
                    }

                    // Each check strips its prefix and marks the string as voice (tel, dial,
                    // dialto, pridalor) or chat (im, chat, chatto, xmpp). A string that matches
                    // none of them sets neither flag and falls through to the generic command
                    // parsing.
                    if (dialString.IndexOf("tel:") == 0)
                    {
                        log.info("FusionCommandExecutor.execute() found tag: <tel:>");
                        dialString = dialString.Replace("tel:", "");
                        isVoice = true;
                    }

                    if (dialString.IndexOf("dial:") == 0)
                    {
                        log.info("FusionCommandExecutor.execute() found tag: <dial:>");
                        dialString = dialString.Replace("dial:", "");
                        isVoice = true;
                    }

                    if (dialString.IndexOf("dialto:") == 0)
                    {
                        log.info("FusionCommandExecutor.execute() found tag: <dialto:>");
                        dialString = dialString.Replace("dialto:", "");
                        isVoice = true;
                    }

                    if (dialString.IndexOf("pridalor:") == 0)
                    {
                        log.info("FusionCommandExecutor.execute() found tag: <pridalor:>");
                        dialString = dialString.Replace("pridalor:", "");
                        isVoice = true;
                    }

                    if (dialString.IndexOf("im:") == 0)
                    {
                        log.info("FusionCommandExecutor.execute() found tag: <im:>");
                        dialString = dialString.Replace("im:", "");
                        isChat = true;
                    }

                    if (dialString.IndexOf("chat:") == 0)
                    {
                        log.info("FusionCommandExecutor.execute() found tag: <chat:>");
                        dialString = dialString.Replace("chat:", "");
                        isChat = true;
                    }

                    if (dialString.IndexOf("chatto:") == 0)
                    {
                        log.info("FusionCommandExecutor.execute() found tag: <chatto:>");
                        dialString = dialString.Replace("chatto:", "");
                        isChat = true;
                    }

                    if (dialString.IndexOf("xmpp:") == 0)
                    {
                        log.info("FusionCommandExecutor.execute() found tag: <xmpp:>");
                        dialString = dialString.Replace("xmpp:", "");
                        isChat = true;
                    }

                    // Slashes, backslashes, double quotes and spaces are removed only for
                    // recognised schemes, so "089/ 123 456" is dialled as "089123456".
                    if (isVoice || isChat)
                    {
                        log.info("FusionCommandExecutor.execute() Process number to be dialed: <" + dialString + ">");
                        string strippedPhoneNumber = dialString;
                        if (strippedPhoneNumber.Contains("/"))
                        {
                            strippedPhoneNumber = strippedPhoneNumber.Replace("/", "");
                            log.info("FusionCommandExecutor.execute() Remove '/' and dial<" + strippedPhoneNumber + ">");
                        }
                        if (strippedPhoneNumber.Contains("\\"))
                        {
                            strippedPhoneNumber = strippedPhoneNumber.Replace("\\", "");
                            log.info("FusionCommandExecutor.execute() Remove '\\' and dial <" + strippedPhoneNumber + ">");
                        }
                        if (strippedPhoneNumber.Contains("\""))
                        {
                            strippedPhoneNumber = strippedPhoneNumber.Replace("\"", "");
                            log.info("FusionCommandExecutor.execute() Remove '\"' and dial<" + strippedPhoneNumber + ">");
                        }
                        if (strippedPhoneNumber.Contains(" "))
                        {
                            strippedPhoneNumber = strippedPhoneNumber.Replace(" ", "");
                            log.info("FusionCommandExecutor.execute() Remove spaces and dial<" + strippedPhoneNumber + ">");
                        }
                        dialString = strippedPhoneNumber.Trim();
                    }

                    // An address that is empty after its prefix and separators were removed ends
                    // the run; exit still follows in finally.
                    if (String.IsNullOrEmpty(dialString))
                    {
                        log.info("Abort FusionCommandExecutor.execute(), as there is no dial number.");
                        return;
                    }

                    if (isVoice)
                    {
                        // A comma marks conference syntax, and the string is closed with '#' and
                        // ";normalize=false". For example, "123,456" becomes
                        // "123,456#;normalize=false", and "123,456#" only gets ";normalize=false".
                        if (dialString.Contains(",")) // Conference String Syntax 
                        {
                            if (dialString.EndsWith("#"))
                            {
                                dialString = dialString + ";normalize=false";
                                log.info("FusionCommandExecutor.execute() detect conference link. Change dial to <" + dialString + ">");
                            }
                            else
                            {
                                dialString = dialString + "#;normalize=false";
                                log.info("FusionCommandExecutor.execute() detect conference link without '#' in the end. Change dial to <" + dialString + ">");
                            }
                        }

                        log.info("FusionCommandExecutor.execute() dial to <" + dialString + ">");
                        // This does not dial yet. It rewrites executorArgs to ["MakeCall",
                        // dialString], which the command parsing below turns into cmd and cmdArg.
                        executeSelected(dialString);
                    }

                    if (isChat)
                    {
                        log.info("FusionCommandExecutor.execute() chat to <" + dialString + ">");
                        executeMakeChat(dialString);
                    }
                }
                #endregion

                // Generic parsing of executorArgs. The first element is the command, then come
                // optional lang=, custom= and mode= arguments in that fixed order, then the
                // command argument. For example, ["MakeCall", "lang=de", "12345"] gives cmd
                // "MakeCall", locale "de" and cmdArg "12345".
                Int32 nrOfArgs = executorArgs.Length;

                if (nrOfArgs > 0)
                {
                    cmd = executorArgs[0];
                    nrOfArgs--;
                    log.info("FusionCommandExecutor.execute() using Cmd=" + cmd);

                    // remove this argument by shifting left
                    if (nrOfArgs > 0)
                    {
                        // Array.Copy shifts the remaining elements left without shrinking the
                        // array, so nrOfArgs, not Length, holds how many entries are still unread.
                        Array.Copy(executorArgs, 1, executorArgs, 0, nrOfArgs);
                    }
                }
                else
                {
                    log.info("Abort FusionCommandExecutor.execute(), as there is no command argument available.");
                    return;
                }

                // The prefixes are tested in this order only, so a lang= given after custom= is
                // not recognised and may end up as cmdArg. Substring(5) drops the five characters
                // of "lang=".
                if ((nrOfArgs > 0) && (executorArgs[0].ToLower().StartsWith("lang=")))
                {
                    locale = executorArgs[0].Substring(5).Trim();
                    nrOfArgs--;
                    log.info("FusionCommandExecutor.execute() using Language=" + locale);

                    // Sets the UI culture on this thread. A name that CultureInfo rejects throws,
                    // and the catch below reports the run as unsupported.
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new System.Globalization.CultureInfo(locale);

                    // remove this argument by shifting left
                    if (nrOfArgs > 0)
                    {
                        Array.Copy(executorArgs, 1, executorArgs, 0, nrOfArgs);
                    }
                }

                if ((nrOfArgs > 0) && (executorArgs[0].ToLower().StartsWith("custom=")))
                {
                    // Substring(7) drops the seven characters of "custom=".
                    custom = executorArgs[0].Substring(7).Trim();
                    nrOfArgs--;
                    log.info("FusionCommandExecutor.execute() using Custom=" + custom);

                    // remove this argument by shifting left
                    if (nrOfArgs > 0)
                    {
                        Array.Copy(executorArgs, 1, executorArgs, 0, nrOfArgs);
                    }
                }

                if ((nrOfArgs > 0) && (executorArgs[0].ToLower().StartsWith("mode=")))
                {
                    mode = executorArgs[0].Substring(5).Trim();
                    nrOfArgs--;
                    log.info("FusionCommandExecutor.execute() using mode=" + mode);

                    // remove this argument by shifting left
                    if (nrOfArgs > 0)
                    {
                        Array.Copy(executorArgs, 1, executorArgs, 0, nrOfArgs);
                    }
                }

                // Only the next remaining entry becomes cmdArg; any entries after it are ignored.
                // If none are left, cmdArg keeps its previous value, which is null on a fresh
                // instance.
                if (nrOfArgs > 0)
                {
                    cmdArg = executorArgs[0].ToString();
                    log.info("FusionCommandExecutor.execute() using Command Argument=" + cmdArg);                  
                }
                // The task type name is this class's namespace plus cmd plus "Task". For example,
                // MakeCall resolves to "Siemens.NorsaRio.Sdk.Osc.Executor.MakeCallTask".
                String taskFullQualifiedName = GetType().ToString();
                // Cutting at the last '.' leaves the namespace of the runtime type, so the task
                // has to live in the same namespace as this class.
                int classPos = taskFullQualifiedName.LastIndexOf(".");
                String taskName = taskFullQualifiedName.Substring(0, classPos) + "." + cmd + "Task";
                // The task is looked up in the assembly that contains this code.
                string callingAssemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName().Name;
                // Create an Object from the assumed Executor Task
                log.info("\r\nCalling Execution Task with: \r\nAssemblyName=" + callingAssemblyName + "\r\nTaskName=" + taskName + "\r\nCmd=" + cmdArg + "\r\nLocale=" + locale + "\r\nCustom=" + custom + "\r\nMode=" + mode);
                // The type name is matched case-insensitively (ignoreCase true), so "makecall"
                // also resolves to MakeCallTask. The constructor receives cmdArg, locale, custom
                // and mode in this order, and any of them may be null. An unknown name or a type
                // that is not an AbstractExecutionTask throws into the catch below.
                AbstractExecutionTask executor = (AbstractExecutionTask)Activator.CreateInstance(callingAssemblyName, taskName, true, System.Reflection.BindingFlags.Default, null, new Object[] { cmdArg, locale, custom, mode }, null, null).Unwrap();
                executor.execute();
            }
            catch (Exception ex)
            {
                // cmd is still null here if the failure happened before the command was read.
                log.error("Received unsupported Command=" + cmd + ", Exception: " + ex);
                if (showMessage)
                {
                    showMessageBox(Properties.Resources.UnsupportedOperation);
                }
            }
            finally
            {
                // terminate program
                UIManagerWinForms.getInstance().exit();
            }
        }

        /// <summary>
        /// <param name="uri_scheme">http, php, callto, c2c, skype - see MSDN for more protocols: http://msdn.microsoft.com/en-us/library/system.uri.scheme.aspx</param>
        /// </summary>
        private static void RegisterUriScheme(string uri_scheme, bool overrideUserChoice = false)
        {
            // The scheme name is used both as the registry key under Software\Classes and inside
            // the display text "URL:<scheme> Protocol".
            string URL = uri_scheme;
            string Protocol = "URL:" + URL + " Protocol";
            log.info("RegisterUriScheme URL:<" + URL + "> Protocol, Override UserChoice=" + overrideUserChoice.ToString());

            if (String.IsNullOrEmpty(URL))
            {
                log.error("RegisterUriScheme invalid Protocol");
                return;
            }
            
            string APPDATA;
            try
            {
                // APPDATA actually holds the full path of this process's executable; both the icon
                // and the open command point to it.
                APPDATA = System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName;
                log.info("RegisterUriScheme APPDATA Path: <" + APPDATA + ">");
            }
            catch (NotSupportedException) 
            {
                log.error("RegisterUriScheme cannot get APPDATA Path - NotSupportedException");
                return;
            }            
            catch (System.InvalidOperationException)
            {
                log.error("RegisterUriScheme cannot get APPDATA Path - InvalidOperationException");
                return;
            }
            if (String.IsNullOrEmpty(APPDATA))
            {
                log.error("RegisterUriScheme cannot get APPDATA Path - APPDATA is null");
                return;
            }

            try
            {
                // The per-user class key receives the scheme key. Its empty "URL Protocol" value
                // is what marks it as a URL protocol to the Windows shell, and shell\open\command
                // starts "<exe>" "%1" with the launched URI as its one argument.
                Microsoft.Win32.RegistryKey Key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Classes", true);
                if (Key != null)
                {
                    using (Microsoft.Win32.RegistryKey key = Key.CreateSubKey(URL))
                    {
                        if (key != null)
                        {
                            key.SetValue("", Protocol);
                            key.SetValue("URL Protocol", string.Empty, Microsoft.Win32.RegistryValueKind.String);

                            using (Microsoft.Win32.RegistryKey iconKey = key.CreateSubKey("DefaultIcon"))
                            {
                                // ",0" selects the first icon resource inside the executable.
                                string IconPath = String.Format("\"{0}\",0", APPDATA);
                                iconKey.SetValue("", IconPath);
                            }

                            using (Microsoft.Win32.RegistryKey commandKey = key.CreateSubKey("shell"))
                            {
                                using (Microsoft.Win32.RegistryKey openKey = commandKey.CreateSubKey("open"))
                                {
                                    using (Microsoft.Win32.RegistryKey commandKey2 = openKey.CreateSubKey("command"))
                                    {
                                        // The quotes keep a path with spaces and a URI with spaces
                                        // each as a single argument. Even so, execute() rejoins a
                                        // scheme that arrives split off from its number.
                                        string shellPath = String.Format("\"{0}\" \"%1\"", APPDATA);
                                        commandKey2.SetValue("", shellPath);
                                    }
                                }
                            }
                        }
                        else
                        {
                            log.error("RegisterUriScheme cannot CreateSubKey HKCU\\Software\\Classes\\" + URL);
                        }
                    }
                }
                else
                {
                    log.error("RegisterUriScheme cannot OpenSubKey HKCU\\Software\\Classes");
                }

                // Unfortunately this is the method how it's done. See: http://social.msdn.microsoft.com/Forums/ie/en-US/d0f9c11a-67dd-4b85-94b9-1996f01f0e53/method-for-changing-default-application-in-windows-7http-and-https?forum=iewebdevelopment
                // and also http://www.sevenforums.com/tutorials/308140-default-programs-set-file-types-default-programs-classic-way.html
                Microsoft.Win32.RegistryKey shellKey = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\Shell", true);
                if (shellKey != null)
                {
                    // Second step: points the shell's UserChoice for this scheme at the Progid
                    // "fusionexecutor". This runs even when the class key step above only logged
                    // an error.
                    using (Microsoft.Win32.RegistryKey key = shellKey.CreateSubKey("Associations\\UrlAssociations\\" + URL))
                    {
                        if (key != null)
                        {
                            using (Microsoft.Win32.RegistryKey userChoiceKey = key.CreateSubKey("UserChoice"))
                            {
                                string currentProgId = null;
                                try
                                {
                                    // A failed read leaves currentProgId null, which counts as no
                                    // choice, so the Progid is then written.
                                    currentProgId = (string)userChoiceKey.GetValue("Progid");
                                }
                                catch
                                {
                                    log.error("RegisterUriScheme cannot read current UserChoice for protocol: " + URL);
                                }
                                // An existing handler is kept unless overrideUserChoice is set; an
                                // empty or missing Progid is always replaced.
                                if (overrideUserChoice || String.IsNullOrEmpty(currentProgId))
                                {
                                    log.info("RegisterUriScheme request to set fusion as default UserChoice for protocol: " + URL);
                                    userChoiceKey.SetValue("Progid", "fusionexecutor", Microsoft.Win32.RegistryValueKind.String);
                                }
                                else
                                {
                                    log.info("RegisterUriScheme Do not change current UserChoice '" + currentProgId + "' for protocol: " + URL);
                                }
                            }
                        }
                        else
                        {
                            log.error("RegisterUriScheme cannot CreateSubKey HKCU\\Software\\Microsoft\\Windows\\Shell\\Associations\\UrlAssociations\\UserChoice for " + URL);
                        }
                    }
                }
                else
                {
                    log.error("RegisterUriScheme cannot OpenSubKey HKCU\\Software\\Microsoft\\Windows\\Shell");
                }
                
            }
            catch (System.ArgumentNullException)
            {
                log.error("RegisterUriScheme cannot add protocol - ArgumentNullException");
            }
            catch (System.NotSupportedException)
            {
                log.error("RegisterUriScheme cannot add protocol - NotSupportedException");
            }
            catch (System.UnauthorizedAccessException)
            {
                log.error("RegisterUriScheme cannot add protocol - UnauthorizedAccessException");
            }
            catch (System.IO.IOException)
            {
                log.error("RegisterUriScheme cannot add protocol - IOException");
            }
            catch (Exception ex) // just for gen error
            {
                log.error("Exception: " + ex.Message);
                log.error("StackTrace: " + ex.StackTrace);
            }
        }
        
        /// <summary>
        /// Show a message box with the default title.
        /// </summary>
        public static void showMessageBox(string text)
        {

            // A new TopMost form is passed as owner so that the box appears above other windows
            // even though this process may have no visible window; the icon is always Error.
            System.Windows.Forms.MessageBox.Show(
                new Form() { TopMost = true },
                text, Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.ProgramTitle,
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Same as the overload above, but the caller chooses the icon.
        /// </summary>
        public static void showMessageBox(string text, System.Windows.Forms.MessageBoxIcon icon)
        {
            System.Windows.Forms.MessageBox.Show(
                new Form() { TopMost = true },
                text, Siemens.NorsaRio.Sdk.Osc.Executor.Properties.Resources.ProgramTitle,
                MessageBoxButtons.OK, icon);
        }

        #region This method is part of the IPhoneNumberSelectionCallback interface
        /// <summary>
        /// Callback for WinFormPhoneNumberSelectionSmall 
        /// Changes args to a valid form for execute("MakeCall","XXXXXXXX")
        /// </summary>
        /// <param name="address"></param>
        public void executeSelected(string address)
        {
            // Reset command arguments
            executorArgs = new string[2];
            // Called from execute() for voice URIs and, through the callback interface, from a
            // selection dialog. The replacement array is read afterwards by the command parsing in
            // execute(), so it must be set before that parsing runs.
            executorArgs[0] = "MakeCall";
            executorArgs[1] = address;
        }
        public void executeMakeChat(string address)
        {
            // Reset command arguments
            executorArgs = new string[2];
            // Same shape as executeSelected, but it yields the MakeChat command.
            executorArgs[0] = "MakeChat";
            executorArgs[1] = address;
        }

        /// <summary>
        /// Currently no handling needed
        /// </summary>
        public void cancelSelection()
        {
        }

        #endregion
    }
}
