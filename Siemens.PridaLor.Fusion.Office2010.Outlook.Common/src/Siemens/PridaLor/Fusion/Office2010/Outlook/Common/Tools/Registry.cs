/*
 * Reads the add-in's install details, feature switches and environment facts from the Windows
 * registry through RegistryWrapper, mostly from the 32-bit view of HKLM and partly from HKCU. Most
 * settings are read once and kept in static fields, so later registry edits go unseen for the rest
 * of the process. Some members read the registry on every access instead. Two properties also
 * write their value back to HKCU, and callers see the new value at once.
 */
using System;
using Microsoft.Win32;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Configuration;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools
{
    public static class Registry
    {
        /// <summary>
        /// Shared by the install path, the installed version and, with "\Config" appended, the
        /// comfort, chat and call switches, so changing it moves all of them.
        /// </summary>
        private static readonly string REGKEY_INSTPATH = @"Software\Siemens\NorsaRio\AppIntegration\Outlook";
        private static readonly string REGVAL_INSTPATH = "ApplicationPath";
        private static readonly string REGVAL_INSTVERSION = "VersionNumber";

        /// <summary>
        /// For each nullable cache below, null means "not read yet". An empty string or false from
        /// a missing value is cached too, so a value written later in the session is not picked up.
        /// </summary>
        private static string addinInstallPath = null;
        /// <summary>
        /// Public, so other code can set it or reset it to null, which makes the next
        /// EmulateOldFusion read go back to the registry.
        /// </summary>
        public static bool? emulateOldFusion = null;
        private static bool? disableFolderSwitch = null;
        private static bool? disableComfortFeatures = null;
        private static bool? useLyncForChat = null;
        private static bool? allowLyncForCall = null;
        private static bool? isMsLyncInstalled = null;
		/// <summary>
		/// A plain bool, so false stands for both "not read" and "not customized", and only a true
		/// result is kept without re-reading.
		/// </summary>
		private static bool navigationPaneWasCustomized = false;
        private static string IEVersion = null;
        private static string addinInstalledVersion = null;
        /// <summary>
        /// Holds the last version read or written, starting empty.
        /// </summary>
        private static string currentUserFusionVersion = string.Empty;
        private static bool? _findContactByUCCache = null;
        private static bool? _isPridaLorUcConnector = null;

        public static string getAddInInstallPath()
        {
            if (addinInstallPath == null)
            {
                // The default "" and the ?? guard turn a missing value into an empty path, which
                // is then cached like any other result.
                addinInstallPath = (RegistryWrapper.GetValue(RegistryHive.LocalMachine, Registry.REGKEY_INSTPATH, REGVAL_INSTPATH, "", RegistryView.Registry32) ?? "").ToString();
            }

            return addinInstallPath;
        }

        public static string ForceUrlAddress
        {
            get
            {
                // Not cached, and the "as string" cast gives null when the value is missing or is
                // not stored as a string.
                return RegistryWrapper.GetValue(RegistryHive.LocalMachine, @"Software\Siemens\PridaLor\Fusion", "url", null, RegistryView.Registry32) as string;
            }
        }

        public static bool EmulateOldFusion
        {
            get
            {
                if (!emulateOldFusion.HasValue)
                {
                    // Any non-empty value except "0" turns emulation on. For example, "1" or "yes"
                    // gives true, while "0" or a missing value gives false.
                    string s = (RegistryWrapper.GetValue(RegistryHive.LocalMachine, @"Software\Siemens\PridaLor\Fusion", "oldversion", "", RegistryView.Registry32) ?? "").ToString();
                    emulateOldFusion = (s != "" && s != "0");
                    if (!emulateOldFusion.HasValue)
                    {
                        emulateOldFusion = false;
                    }
                }

                return emulateOldFusion.Value;
            }
        }

		public static int ForceAddInLanguage
		{
			get
			{
				// Read from HKCU without an explicit view and not cached. A DWORD comes back as an
				// int and is returned as is, while other types are parsed from text: "1031" gives
				// 1031, and "abc" or a missing value gives 0.
				var value = RegistryWrapper.GetValue(RegistryHive.CurrentUser, @"Software\Siemens\PridaLor\Fusion", "UILanguage", 0) ?? 0;

				if (value is int)
				{
					return (int)value;
				}

				int v;
				if (Int32.TryParse(value.ToString(), out v))
				{
					return v;
				}

				return 0;
			}
		}

		public static string CircuitLogin
        {
            get
            {
                // Read on every access with no caching, and a missing value gives "".
                return (RegistryWrapper.GetValue(RegistryHive.LocalMachine, @"Software\Siemens\PridaLor\Fusion",
                    "CircuitLogin", "", RegistryView.Registry32) ?? "").ToString();
            }
        }

        public static string CircuitPass
        {
            get
            {
                return (RegistryWrapper.GetValue(RegistryHive.LocalMachine, @"Software\Siemens\PridaLor\Fusion",
                    "CircuitPass", "", RegistryView.Registry32) ?? "").ToString();
            }
        }
        public static bool DisableFolderSwitch
        {
            get
            {
                if (!disableFolderSwitch.HasValue)
                {
                    // Only presence counts here. Any non-empty value, even "0", caches true,
                    // unlike EmulateOldFusion where "0" means off.
                    string folderSwitchDisabled = (RegistryWrapper.GetValue(RegistryHive.LocalMachine, @"Software\Siemens\PridaLor\Fusion", "FolderSwitchDisabled", "", RegistryView.Registry32) ?? "").ToString();
                    if (folderSwitchDisabled == "")
                    {
                        disableFolderSwitch = false;
                    }
                    else
                    {
                        disableFolderSwitch = true;
                    }
                }

                return disableFolderSwitch.Value;
            }
        }

        public static bool DisableComfortFeatures
        {
            get
            {
                if (!disableComfortFeatures.HasValue)
                {
                    // Same presence rule as DisableFolderSwitch, read from the Config subkey under
                    // REGKEY_INSTPATH.
                    string disabled = (RegistryWrapper.GetValue(RegistryHive.LocalMachine, REGKEY_INSTPATH + @"\Config", "DisableComfortFeatures", "", RegistryView.Registry32) ?? "").ToString();
                    if (disabled == "")
                    {
                        disableComfortFeatures = false;
                    }
                    else
                    {
                        disableComfortFeatures = true;
                    }
                }

                return disableComfortFeatures.Value;
            }
        }

        public static bool UseLyncForChat
        {
            get
            {
                if (!useLyncForChat.HasValue)
                {
                    // Despite the local name, any non-empty value turns this switch on, and an
                    // absent or empty value turns it off.
                    string disabled = (RegistryWrapper.GetValue(RegistryHive.LocalMachine, REGKEY_INSTPATH + @"\Config", "UseLyncForChat", "", RegistryView.Registry32) ?? "").ToString();
                    if (disabled == "")
                    {
                        useLyncForChat = false;
                    }
                    else
                    {
                        useLyncForChat = true;
                    }
                }

                return useLyncForChat.Value;
            }
        }

        public static bool AllowLyncForCall
        {
            get
            {
                if (!allowLyncForCall.HasValue)
                {
                    // The registry value name (AllowLyncCallFromFusion) differs from the property
                    // name; presence alone enables it.
                    string disabled = (RegistryWrapper.GetValue(RegistryHive.LocalMachine, REGKEY_INSTPATH + @"\Config", "AllowLyncCallFromFusion", "", RegistryView.Registry32) ?? "").ToString();
                    if (disabled == "")
                    {
                        allowLyncForCall = false;
                    }
                    else
                    {
                        allowLyncForCall = true;
                    }
                }

                return allowLyncForCall.Value;
            }
        }

        public static bool CanUseLyncForCall
        {
            get
            {
                // Both conditions must hold. Each is cached on its own first read, so this result
                // is fixed once both have been read.
                return AllowLyncForCall && IsMSLyncInstalled;
            }
        }

        public static bool IsMSLyncInstalled
        {
            get
            {
                if (!isMsLyncInstalled.HasValue)
                {
                    // A missing value or the exact text "none" (case-sensitive) means not
                    // installed. Any other text, such as "None", counts as installed, and the
                    // result is cached either way.
                    var type = RegistryWrapper.GetValue(RegistryHive.LocalMachine, @"Software\Siemens\NorsaRio\AppIntegration\Lync", "InstalledLyncType", null, RegistryView.Registry32);
                    if (type != null && type.ToString() != "none")
                    {
                        isMsLyncInstalled = true;
                        return true;
                    }
                    else
                    {
                        isMsLyncInstalled = false;
                    }
                }

                return isMsLyncInstalled.HasValue && isMsLyncInstalled.Value;
            }
        }

        public static bool IsLyncProduct()
        {
            // Not cached, and only the exact text "1" counts, so "true", "01" or " 1" all give
            // false.
            string LyncMode = (RegistryWrapper.GetValue(RegistryHive.LocalMachine, @"Software\Siemens\PridaLor", "LyncIntegration", "", RegistryView.Registry32) ?? "").ToString();
            return (LyncMode == "1");
        }

        public static bool NavigationPaneCustomized
        {
            get
            {
                // Since false is also the "not read" marker, each access re-reads the registry
                // until a true is found, and after that the registry is no longer consulted.
                if (!navigationPaneWasCustomized)
                {
                    string naviPaneCustomized = (RegistryWrapper.GetValue(RegistryHive.CurrentUser, @"Software\Elmerio\PridaLor\Fusion",
                        "NavigationPaneCustomized", "", RegistryView.Registry32) ?? "").ToString();

                    if (naviPaneCustomized == "")
                    {
                        navigationPaneWasCustomized = false;
                    }
                    else if (naviPaneCustomized.ToLower() == "true")
                    {
                        navigationPaneWasCustomized = true;
                    }
                    else
                    {
                        navigationPaneWasCustomized = false;
                    }
                }

                return navigationPaneWasCustomized;
            }
            set
            {
                // The field is set before the write, so the getter returns the new value at once.
                // Setting true also stops further registry reads for this property.
                navigationPaneWasCustomized = value;
                RegistryWrapper.SetValue(RegistryHive.CurrentUser, @"Software\Elmerio\PridaLor\Fusion", "NavigationPaneCustomized", navigationPaneWasCustomized, RegistryView.Registry32);
            }
        }

        public static string getIEVersion()
        {
            if (IEVersion == null)
            {
                // Read from the 32-bit HKLM view once and cached; a missing value becomes "" and
                // stays cached.
                IEVersion = (RegistryWrapper.GetValue(RegistryHive.LocalMachine, @"Software\Microsoft\Internet Explorer", "Version", "", RegistryView.Registry32) ?? "").ToString();
            }

            return IEVersion;
        }

        /// <summary>
        /// the Version of the addin, which was installed
        /// </summary>
        public static string getAddInInstalledVersion()
        {
            if (addinInstalledVersion == null)
            {
                // Read from the same key as the install path and cached on the first call.
                addinInstalledVersion = (RegistryWrapper.GetValue(RegistryHive.LocalMachine, REGKEY_INSTPATH,
                    REGVAL_INSTVERSION, "", RegistryView.Registry32) ?? "").ToString();
            }

            return addinInstalledVersion;
        }

        /// <summary>
        /// the version of the current fusion client the addin is using
        /// this has to be set by the fusion addin each time it registers to a new fusion client.
        /// because the version can change after a update without ending the messenger
        /// </summary>
        public static string CurrentUserFusionVersion
        {
            get
            {
                // Read on every access so that a newer version written elsewhere is seen. An empty
                // or missing value returns string.Empty and leaves the field unchanged rather than
                // returning the older value.
                string userFusionVersion = (RegistryWrapper.GetValue(RegistryHive.CurrentUser, @"Software\Elmerio\PridaLor\Fusion", "FusionVersionNumber", "", RegistryView.Registry32) ?? "").ToString();
                if (userFusionVersion == "")
                {
                    return string.Empty;
                }

                currentUserFusionVersion = userFusionVersion;
                return currentUserFusionVersion;
            }
            set
            {
                currentUserFusionVersion = value;
                // Written to HKCU so that the next getter read, from any caller, returns this
                // version.
                RegistryWrapper.SetValue(RegistryHive.CurrentUser, @"Software\Elmerio\PridaLor\Fusion", "FusionVersionNumber", currentUserFusionVersion, RegistryView.Registry32);
            }
        }

        public static bool FindContactByUCCache
        {
            get
            {
                if (!_findContactByUCCache.HasValue)
                {
                    _findContactByUCCache = false;
                    // Any non-empty text, including "0", caches true, while an empty or missing
                    // value caches false.
                    string mode = (RegistryWrapper.GetValue(RegistryHive.CurrentUser, @"Software\Elmerio\PridaLor\Fusion",
                        "FindContactByUCCache", "", RegistryView.Registry32) ?? "").ToString();
                    if (mode == "")
                    {
                        _findContactByUCCache = false;
                    }
                    else
                    {
                        _findContactByUCCache = true;
                    }
                }
                return _findContactByUCCache.Value;
            }
        }

        public static bool IsPridaLorUcConnector
        {
            get
            {
                if (!_isPridaLorUcConnector.HasValue)
                {
                    string productName = (RegistryWrapper.GetValue(RegistryHive.LocalMachine,
                        @"Software\Elmerio\PridaLor", "ProductName", "", RegistryView.Registry32) ?? "").ToString();
                    // ToUpper makes the substring match case-insensitive, so a product name such
                    // as "x uc connector y" gives true. A missing name becomes "" and caches
                    // false.
                    if (productName.ToUpper().Contains("UC CONNECTOR"))
                    {
                        _isPridaLorUcConnector = true;
                    }
                    else
                    {
                        _isPridaLorUcConnector = false;
                    }
                }
                return _isPridaLorUcConnector.Value;
            }
        }
    }
}
