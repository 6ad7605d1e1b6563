namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle
{
    /// <summary>
    /// This Interface declares a function that will be called when the list of the IP Addresses are changed
    /// </summary>
    public interface IIpAddressListChangedEventListener
    {
        /// <summary>
        /// Called when the IP Address list is changed
        /// </summary>
        /// <param name="ipAddressList"></param>
        void onIpAddressListChanged(string[] ipAddressList);
    }
}
