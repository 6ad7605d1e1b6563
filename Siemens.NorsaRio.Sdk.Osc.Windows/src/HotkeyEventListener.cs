/*
 * Listener interface that is notified with an integer hotkey identifier when that hotkey is
 * pressed.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Windows
{
    public interface HotkeyEventListener
    {
        void onHotkeyPressed(int hotkey);
    }
}
