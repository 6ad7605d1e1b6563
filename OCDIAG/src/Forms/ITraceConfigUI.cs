/*
 * Declares view operations for refreshing, toggling tracing and resetting or adjusting settings.
 */
namespace OCDIAG.Forms
{
    internal interface ITraceConfigUI
    {
        void refreshContent();
        void traceOnOff(bool on);
        void setDefaultTraceSettings();
        void adjustTraceSettings();
        void traceRootChanged();
    }
}
