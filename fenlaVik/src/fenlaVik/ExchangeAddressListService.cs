/*
 * Finds address lists by searching the configuration naming context for address book containers. A
 * list's members are found by searching the default naming context for entries whose
 * showInAddressBook holds the list's distinguished name and whose name matches by ambiguous name
 * resolution. Both searches copy all results into a list before the searcher is disposed.
 */
using System.Collections.Generic;
using System.DirectoryServices;

namespace fenlaVik
{
    /// <summary>
    /// The global address lists that the mail server keeps in the directory's configuration.
    /// </summary>
    public class ExchangeAddressListService
    {
        private readonly ActiveDirectoryConnection _connection;

        public ExchangeAddressListService(ActiveDirectoryConnection connection)
        {
            _connection = connection;
        }

        public IEnumerable<AddressList> GetGlobalAddressLists()
        {
            List<AddressList> lists = new List<AddressList>();
            using (DirectorySearcher searcher = new DirectorySearcher(_connection.GetEntry(_connection.ConfigurationNamingContext), "(objectClass=addressBookContainer)"))
            {
                // Each container is kept by the first value of its distinguishedName.
                foreach (SearchResult result in searcher.FindAll())
                    lists.Add(new AddressList(_connection, (string)result.Properties["distinguishedName"][0]));
            }
            return lists;
        }
    }

    /// <summary>
    /// One address list: its members are the entries that show in it.
    /// </summary>
    public class AddressList
    {
        private readonly ActiveDirectoryConnection _connection;
        private readonly string _distinguishedName;

        public AddressList(ActiveDirectoryConnection connection, string distinguishedName)
        {
            _connection = connection;
            _distinguishedName = distinguishedName;
        }

        /// <summary>
        /// The members whose name, mail or account matches (ambiguous name resolution).
        /// </summary>
        public IEnumerable<SearchResult> GetMembers(string name)
        {
            List<SearchResult> members = new List<SearchResult>();
            // Both values are escaped, so a name such as "a*b" becomes "(anr=a\2ab)" and its star
            // is not taken as a wildcard.
            string filter = "(&(showInAddressBook=" + Escape(_distinguishedName) + ")(anr=" + Escape(name) + "))";
            using (DirectorySearcher searcher = new DirectorySearcher(_connection.GetEntry(_connection.DefaultNamingContext), filter))
            {
                foreach (SearchResult result in searcher.FindAll())
                    members.Add(result);
            }
            return members;
        }

        private static string Escape(string value)
        {
            // The backslash is replaced first so the escapes added afterwards are not escaped
            // again; "(x)" becomes "\28x\29".
            return value.Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29").Replace("\0", "\\00");
        }
    }
}
