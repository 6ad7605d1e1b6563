/*
 * Contract for registering hotkey listeners by identifier, with a bool result, and for removing
 * one listener or all of them.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Windows
{
    public interface HotkeyHandler
    {
        bool addHotkeyEventListener(int hotkey, HotkeyEventListener listener);

        void removeHotkeyEventListener(HotkeyEventListener listener);

        void removeAllHotkeyEventListeners();
    }
}
