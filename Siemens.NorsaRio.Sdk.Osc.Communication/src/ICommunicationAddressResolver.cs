namespace Siemens.NorsaRio.Sdk.Osc.Communication
{
    /// <summary>
    /// The default for searchUcContactByEmailDirectly is compiled into each caller, so changing it
    /// needs those callers rebuilt.
    /// </summary>
    public interface ICommunicationAddressResolver
    {
        /// <summary>
        /// Returns the ICommunicationAddress for calling this persons UC extensions etc.
        /// (Needs to be called asynchronously as calling over the network)
        /// </summary>
        /// <param name="find">Controls how we find/order the numbers</param>
        /// <param name="searchUcContactByEmailDirectly">true if we want to search for a UCpersona using the Email addresses of the contact; false otherwise</param>
        /// <returns></returns>
        ICommunicationAddress resolve(PhoneNumber.FindMode find, bool searchUcContactByEmailDirectly = false);

        /// <summary>
        /// Is it my own address or one specified by the raw resource
        /// </summary>
        /// <returns>Returns true if myself otherwise false.</returns>
        bool isMyOwnAddress();
    }
}
