/*
 * Maps each Folder value to a base directory string taken from the trace configuration, a registry
 * helper, environment variables or .NET special folders. A trailing backslash is appended to every
 * result except IGNORE. Each call reads its source again, so no path is cached.
 */
using System;
using OCDIAG.Utils;
namespace OCDIAG.Data
{
    [Serializable]
    public class Root
    {
        /// <summary>
        /// IGNORE is the only value whose path stays empty, with no separator added.
        /// </summary>
        public enum Folder
        {
            IGNORE,
            TRACEROOT,
            APPDATA,
            LOCALAPPDATA,
            TMP,
            TEMP,
            HOMEDRIVE,
            LOTUS_NOTES,
            COMMONAPPDATA,
            PROGRAMFILES,
            COMMONPROGRAMFILES,
            ALLUSERSPROFILE
        }

        /// <summary>
        /// return the path with the trailing backslash ("\")
        /// </summary>
        /// <param name="folder"></param>
        /// <returns></returns>
        public static string getPath(Folder folder)
        {
            string path = null;
            switch (folder)
            {
                case Folder.TRACEROOT:
                    // Reads the current configuration and builds a SetFilePaths from its Common
                    // section on each call.
                    IConfiguration config = ConfigurationFactory.getConfiguration();
                    SetFilePaths sfp = new SetFilePaths(config.Common);
                    path = sfp.getCurrentTraceRoot();
                    break;
                case Folder.LOTUS_NOTES:
                    path = LotusNotesRegistry.getInstance().get(LotusNotesRegistry.PARAM_PROGDIR);
                    break;
                case Folder.APPDATA:
                    path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                    break;
                case Folder.LOCALAPPDATA:
                    path = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                    break;
                case Folder.TMP:
                    // TMP, TEMP and HOMEDRIVE are read as raw variable values; e.g. a HOMEDRIVE of
                    // "C:" becomes "C:\" after the check below.
                    path = Environment.GetEnvironmentVariable("TMP");
                    break;
                case Folder.TEMP:
                    path = Environment.GetEnvironmentVariable("TEMP");
                    break;
                case Folder.ALLUSERSPROFILE:
                    // Unlike the other cases, this expands variable text; if the variable is
                    // undefined, the string comes back unchanged as "%ALLUSERSPROFILE%".
                    path = Environment.ExpandEnvironmentVariables("%ALLUSERSPROFILE%");
                    break;
                case Folder.HOMEDRIVE:
                    path = Environment.GetEnvironmentVariable("HOMEDRIVE");
                    break;
                case Folder.COMMONAPPDATA:
                    path = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);
                    break;
                case Folder.PROGRAMFILES:
                    path = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                    break;
                case Folder.COMMONPROGRAMFILES:
                    path = Environment.GetFolderPath(Environment.SpecialFolder.CommonProgramFiles);
                    break;
                case Folder.IGNORE:
                    path = "";
                    break;
                // Reached only for values outside the declared names, such as a cast integer; its
                // "" then becomes "\" below, because only IGNORE skips the separator.
                default:
                    path = "";
                    break;
            }
            if (!folder.Equals(Folder.IGNORE))
            {
                // Appends only when the separator is missing, so a path that already ends in a
                // backslash is returned unchanged.
                if (!path.EndsWith("\\"))
                {
                    path += "\\";
                }
            }
            return path;
        }
    }
}
