/*
 * Callback interface that receives the text read from the clipboard.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Windows
{
    public interface ClipboardCallback
    {
        void onClipboardRead(string content);
    }
}
