/*
 * Holds the server connection settings: server, port, scheme, proxy use, sign-on mode, user id and
 * an encrypted password, plus credential rules derived from them. Serialization attributes mark
 * each setting as stored immediately, on commit, or not at all. The credential policy is read from
 * a machine-wide registry value each time it is requested, and the two AllowedTo properties
 * combine it with SingleSignOn. Userid and SymUserId share one case rule: the id keeps its typed
 * case for Windows authentication, single sign-on, domain ids and most address-style ids, and is
 * lowercased otherwise.
 */
using System;
using Siemens.OptiClient.Serialization;

namespace Siemens.OptiClient.SharedServices.Params
{
    public class Connection
    {
        private bool m_bUseStandardProxy;
        private bool m_bSingleSignOn;
        private bool m_bWinAuth;
        private bool m_bAllowChangePassword;
        private AllowManualCredentials m_allowedToSaveCredentials;
        private bool m_bDoNotSyncCredentials;
        private bool m_bDefaultValueOfSaveCredentialsOnSSOfallback;
        private string m_sServer = String.Empty;
        /// <summary>
        /// Defaults are port 8443 with HTTPS on.
        /// </summary>
        private int m_iPort = 8443;
        private string m_sDomain = String.Empty;
        private string m_sUserId = String.Empty;
        private string m_sEncryptedPassword = String.Empty;
        private bool m_bUseHttps = true;
        private string m_sSymUserId = String.Empty;
        private string m_sTestedUserId = String.Empty;

        public Connection()
        {
            // Read from the registry with a default of 1; only the value 1 allows password
            // changes, so 0 or 2 both disable it.
            m_bAllowChangePassword = Runtime.Registry.ReadInt32(@"SharedServicesProvider.AllowChangePassword", 1) == 1;
        }

        public bool AllowedToSaveCredentials
        {
            get
            {
                // Without single sign-on, saving is always allowed; with it, only the
                // ALLOW_WITH_CACHE policy allows saving.
                return (SingleSignOn && CredentialsPolicy.Equals(AllowManualCredentials.ALLOW_WITH_CACHE)) || (!SingleSignOn);
            }
        }

        public bool AllowedToShowCredentialsDialog
        {
            get
            {
                // Without single sign-on, the dialog is always allowed; with it, any policy other
                // than DO_NOT_ALLOW allows the dialog.
                return (SingleSignOn && !CredentialsPolicy.Equals(AllowManualCredentials.DO_NOT_ALLOW)) || (!SingleSignOn);
            }
        }

        [Serialization.Serialize(StorageRelevancy.DONT_STORE)]
        public bool DoNotSyncCredentials
        {
            get
            {
                return m_bDoNotSyncCredentials;
            }
            set
            {
                m_bDoNotSyncCredentials = value;
            }
        }

        [Serialization.Serialize(StorageRelevancy.DONT_STORE)]
        public AllowManualCredentials CredentialsPolicy
        {
            get
            {
                try
                {
                    // Reads the protected registry string, unprotects it and parses it as an enum
                    // name. Nothing is cached, so a registry change takes effect on the next read.
                    return (AllowManualCredentials)Enum.Parse(typeof(AllowManualCredentials), Siemens.Runtime.StringCipher.Unprotect(Siemens.Runtime.Registry.Read(Siemens.Runtime.Registry.RegistryRoots.LOCAL_MACHINE, @"SOFTWARE\Elmerio\PridaLor", @"ssofd", "DO_NOT_ALLOW", false)));
                }
                catch
                {
                    // Any failure in reading, unprotecting or parsing falls back to the most
                    // restrictive policy.
                    return AllowManualCredentials.DO_NOT_ALLOW;
                }
            }
            set
            {
                try
                {
                    value = (AllowManualCredentials)Enum.Parse(typeof(AllowManualCredentials), Siemens.Runtime.StringCipher.Unprotect(Siemens.Runtime.Registry.Read(Siemens.Runtime.Registry.RegistryRoots.LOCAL_MACHINE, @"SOFTWARE\Elmerio\PridaLor", "ssofd", "DO_NOT_ALLOW", false)));
                }
                catch
                {
                    m_allowedToSaveCredentials = AllowManualCredentials.DO_NOT_ALLOW;
                }
            }
        }

        [Serialization.Serialize(StorageRelevancy.DONT_STORE)]
        public bool DefaultValueOfSaveCredentialsOnSSOfallback
        {
            get
            {
                return m_bDefaultValueOfSaveCredentialsOnSSOfallback;
            }
            set
            {
                m_bDefaultValueOfSaveCredentialsOnSSOfallback = value;
            }
        }

        [Serialization.Serialize(StorageRelevancy.IMMEDIATE_COMMIT),
        Serialization.OldKey("siemens.opticlient.sharedservices.sharedservicesprovider/connection/usestandardproxy")]
        public bool UseStandardProxy
        {
            get
            {
                return m_bUseStandardProxy;
            }
            set
            {
                m_bUseStandardProxy = value;
            }
        }

        [Serialization.Serialize(StorageRelevancy.ON_COMMIT),
        Serialization.OldKey("siemens.opticlient.sharedservices.sharedservicesprovider/connection/password")]
        public string Password
        {
            get
            {
                return m_sEncryptedPassword;
            }
            set
            {
                // Null and empty both clear the stored password.
                if (string.IsNullOrEmpty(value))
                {
                    m_sEncryptedPassword = String.Empty;
                }
                else
                {
                    try
                    {
                        // The incoming string and the stored string are both treated as Base64
                        // ciphertext. The stored string is replaced only when their plaintexts
                        // differ, so setting the same password again keeps the current ciphertext.
                        string decryptedValue = Siemens.Runtime.StringCipher.Decrypt(Siemens.Runtime.Convert.FromBase64(value));
                        string decryptedPass = Siemens.Runtime.StringCipher.Decrypt(Siemens.Runtime.Convert.FromBase64(m_sEncryptedPassword));
                        if (decryptedValue != decryptedPass)
                        {
                            m_sEncryptedPassword = value;
                        }
                    }
                    catch
                    {
                        // If either decryption throws, the incoming value is Base64-decoded,
                        // encrypted and re-encoded as Base64 before it is stored, and the
                        // configuration is saved at once.
                        m_sEncryptedPassword = Siemens.Runtime.Convert.ToBase64(Siemens.Runtime.StringCipher.Encrypt(Siemens.Runtime.Convert.FromBase64(value)));
                        Config.Config.Save();
                    }
                }
            }
        }

        public string PasswordDecrypt
        {
            get
            {
                // Reverses the storage format: the stored string is Base64-decoded first, then
                // decrypted.
                return Siemens.Runtime.StringCipher.Decrypt(Siemens.Runtime.Convert.FromBase64(m_sEncryptedPassword));
            }
        }

        [Serialization.Serialize(StorageRelevancy.IMMEDIATE_COMMIT),
        Serialization.OldKey("siemens.opticlient.sharedservices.sharedservicesprovider/connection/usehttps")]
        public bool UseHttps
        {
            get
            {
                return m_bUseHttps;
            }
            set
            {
                m_bUseHttps = value;
            }
        }

        [Serialization.Serialize(StorageRelevancy.ON_COMMIT),
        Serialization.OldKey("siemens.opticlient.sharedservices.sharedservicesprovider/connection/singlesignon"),
        Serialization.OldStorage(StorageRelevancy.DONT_STORE)]
        public bool SingleSignOn
        {
            get
            {
                return m_bSingleSignOn;
            }
            set
            {
                m_bSingleSignOn = value;
            }
        }

        [Serialization.Serialize(StorageRelevancy.DONT_STORE),
        Serialization.OldKey("siemens.opticlient.sharedservices.sharedservicesprovider/connection/winauth")]
        public bool WinAuth
        {
            get
            {
                return m_bWinAuth;
            }
            set
            {
                m_bWinAuth = value;
            }
        }

        [Serialization.Serialize(StorageRelevancy.IMMEDIATE_COMMIT),
        Serialization.OldKey("siemens.opticlient.sharedservices.sharedservicesprovider/connection/server")]
        public string Server
        {
            get
            {
                return m_sServer;
            }
            set
            {
                m_sServer = value;
            }
        }

        [Serialization.Serialize(StorageRelevancy.IMMEDIATE_COMMIT),
        Serialization.OldKey("siemens.opticlient.sharedservices.sharedservicesprovider/connection/port")]
        public int Port
        {
            get
            {
                return m_iPort;
            }
            set
            {
                m_iPort = value;
            }
        }

        [Serialization.Serialize(StorageRelevancy.ON_COMMIT),
        Serialization.OldKey("siemens.opticlient.sharedservices.sharedservicesprovider/connection/userid")]
        public string Userid
        {
            get
            {
                // Example: "JDoe" returns "jdoe", while "DOM\JDoe" and "JDoe@Corp" return
                // unchanged. "Admin@SYSTEM" returns "admin@system" because the @system suffix is
                // compared case-insensitively. With WinAuth or SingleSignOn set, the id is never
                // lowercased.
                if (WinAuth || SingleSignOn || m_sUserId.IndexOf('\\') != -1 || (m_sUserId.IndexOf('@') != -1 && !m_sUserId.ToLowerInvariant().EndsWith("@system")))
                    return m_sUserId;
                else
                    return m_sUserId.ToLowerInvariant();
            }
            set { m_sUserId = value; }
        }

        public string SymUserId
        {
            // Falls back to Userid, with its case rule applied, while no separate id has been set.
            get { return string.IsNullOrEmpty(m_sSymUserId) ? Userid : m_sSymUserId; }
            set
            {
                // The case rule depends on the stored Userid, not on the incoming value, so a new
                // value keeps its case whenever the current Userid would keep its own.
                if (WinAuth || SingleSignOn || m_sUserId.IndexOf('\\') != -1 || (m_sUserId.IndexOf('@') != -1 && !m_sUserId.ToLowerInvariant().EndsWith("@system")))
                    m_sSymUserId = value;
                else
                    m_sSymUserId = value.ToLowerInvariant();
            }
        }

        [Serialization.Serialize(StorageRelevancy.IMMEDIATE_COMMIT),
        Serialization.OldKey("siemens.opticlient.sharedservices.sharedservicesprovider/connection/allowchangepassword")]
        public bool AllowChangePassword
        {
            get { return m_bAllowChangePassword; }
            set { m_bAllowChangePassword = value; ; }
        }

        [Serialization.Serialize(StorageRelevancy.ON_COMMIT)]
        public string TestedUserId
        {
            get { return m_sTestedUserId; }
            set { m_sTestedUserId = value; }
        }


    }


}
