/*
 * Lets a wrapper receive a communication address and a flag marking that address as its own.
 */
using Siemens.NorsaRio.Sdk.Osc.Communication;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.RibbonControlWrapper
{
    interface ICommunicationAddressDependentWrapper
    {
        void setCommunicationAddress(ICommunicationAddress communicationAddress);

        void setIsMyOwn(bool isMyOwn);
    }
}
