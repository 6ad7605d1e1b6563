/*
 * Describes one directory search: the service, directories, filter and id are fixed when it is
 * made, and only the result slot is filled in later, once the answer arrives.
 */
using Siemens.OptiClient.DirectoryService;
using Directory = Siemens.OptiClient.DirectoryService.Directory;

namespace Siemens.OptiClient.SharedServices
{
    /// <summary>
    /// One directory search of the directory lookup and, once it is answered, its result.
    /// </summary>
    internal class SearchInformation
    {
        internal SearchInformation(DirectoryService.DirectoryService directoryService, Directory[] directories, SearchFilter searchFilter, int iSearchId)
        {
            DirectoryService = directoryService;
            Directories = directories;
            SearchFilter = searchFilter;
            SearchId = iSearchId;
        }

        internal DirectoryService.DirectoryService DirectoryService { get; private set; }

        internal Directory[] Directories { get; private set; }

        internal SearchFilter SearchFilter { get; private set; }

        internal int SearchId { get; private set; }

        /// <summary>
        /// The only property writable outside the constructor; it stays unset until the search is
        /// answered and its result is stored here.
        /// </summary>
        internal SearchResultEventArgs SearchResultEventArgs { get; set; }
    }
}
