/*
 * Declares the start and stop contract that provider classes implement.
 */
namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Provider
{
    public interface IProvider
    {
        void start();
        void stop();
    }
}
