/*
 * Declares how trace settings are read and changed: on/off switches with matching query methods,
 * plus paired getters and setters for path, level, file count and file size.
 */
namespace OCDIAG.Data
{
    internal interface ITraceConfiguration
    {
        bool isInstalled();

        bool isTraceOn();
        void setTraceOn();
        void setTraceOff();

        /// <summary>
        /// MSI tracing is switched and queried apart from the main trace.
        /// </summary>
        bool isMSITraceOn();
        void setMSITraceOn();
        void setMSITraceOff();
        void setMSITraceFile(string file);

        void setTracePath(string path);
        string getTracePath();

        void setTraceLevel(string level);
        string getTraceLevel();

        int getAmountOfFile();
        void setAmountOfFile(int amount);

        int getMaxFileSize();
        void setMaxFileSize(int size);

        void setShowThreadInfoOn();
        void setShowThreadInfoOff();
        bool isShowThreadInfoOn();

        void setUseContextOn();
        void setUseContextOff();
        bool isUseContextOn();
    }
}
