/*
 * Registry hives a caller can choose from; HKEY_LOCAL_MACHINE has the same value as LOCAL_MACHINE.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Windows
{
    public enum RegistryRoots
    {
        LOCAL_MACHINE,
        CURRENT_USER,
        CLASSES_ROOT,
        HKEY_LOCAL_MACHINE = LOCAL_MACHINE
    }
}
