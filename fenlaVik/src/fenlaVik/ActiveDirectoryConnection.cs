/*
 * Binds to the directory's root entry when constructed and reads the default and configuration
 * naming contexts from it, so construction fails if the root cannot be read. GetEntry then turns
 * any distinguished name into an LDAP path for the searches built on it.
 */
using System.DirectoryServices;

namespace fenlaVik
{
    /// <summary>
    /// The logged-on user's connection to the directory; made only when its root answers.
    /// </summary>
    public class ActiveDirectoryConnection
    {
        public ActiveDirectoryConnection()
        {
            RootDse = new DirectoryEntry("LDAP://RootDSE");
            DefaultNamingContext = (string)RootDse.Properties["defaultNamingContext"][0];
            ConfigurationNamingContext = (string)RootDse.Properties["configurationNamingContext"][0];
        }

        public DirectoryEntry RootDse { get; private set; }

        public string DefaultNamingContext { get; private set; }

        public string ConfigurationNamingContext { get; private set; }

        public DirectoryEntry GetEntry(string distinguishedName)
        {
            return new DirectoryEntry("LDAP://" + distinguishedName);
        }
    }
}
