/*
 * Contract for reading the clipboard and delivering its text to a callback.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Windows
{

    public interface ClipboardHandler
    {
        void readClipboard(int count, ClipboardCallback callback);
    }
}
