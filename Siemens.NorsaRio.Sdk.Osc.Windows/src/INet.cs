using System;
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace Siemens.NorsaRio.Sdk.Osc.Windows
{
    /// <summary>
    /// Reads the IP addresses and the LAN adapters of this machine. Only adapters that are up are
    /// taken; the loopback adapter is left out.
    /// </summary>
    public class INet
    {
        private static PridaLor.Logger.LogDispatcher log = PridaLor.Logger.LogDispatcher.Instance;

        /// <summary>
        /// Returns every unicast address (IPv4 and IPv6) of the adapters that are up, in adapter
        /// order.
        /// </summary>
        public static string[] retrieveIPAddressList()
        {
            List<string> addresses = new List<string>();
            foreach (NetworkInterface adapter in getActiveAdapters())
            {
                foreach (UnicastIPAddressInformation unicast in adapter.GetIPProperties().UnicastAddresses)
                {
                    addresses.Add(unicast.Address.ToString());
                }
            }
            log.debug("Execute retrieveIPAddressList() returns " + addresses.Count + " addresses");
            return addresses.ToArray();
        }

        /// <summary>
        /// Returns one LANAdapter per adapter and protocol version: an adapter with IPv4 and IPv6
        /// addresses gives two entries with the same name and type.
        /// </summary>
        public static LANAdapter[] retrieveLANAdapter()
        {
            List<LANAdapter> result = new List<LANAdapter>();
            foreach (NetworkInterface adapter in getActiveAdapters())
            {
                List<string> ipv4 = new List<string>();
                List<string> ipv6 = new List<string>();
                foreach (UnicastIPAddressInformation unicast in adapter.GetIPProperties().UnicastAddresses)
                {
                    if (unicast.Address.AddressFamily == AddressFamily.InterNetwork)
                    {
                        ipv4.Add(unicast.Address.ToString());
                    }
                    else if (unicast.Address.AddressFamily == AddressFamily.InterNetworkV6)
                    {
                        ipv6.Add(unicast.Address.ToString());
                    }
                }

                string adapterType = adapter.NetworkInterfaceType.ToString();
                if (ipv4.Count > 0)
                {
                    result.Add(new LANAdapter(adapter.Name, adapterType, ipv4.ToArray(), LANAdapter.ProtocolVersion.IPv4));
                }
                if (ipv6.Count > 0)
                {
                    result.Add(new LANAdapter(adapter.Name, adapterType, ipv6.ToArray(), LANAdapter.ProtocolVersion.IPv6));
                }
            }
            log.debug("Execute retrieveLANAdapter() returns " + result.Count + " adapters");
            return result.ToArray();
        }

        private static List<NetworkInterface> getActiveAdapters()
        {
            List<NetworkInterface> adapters = new List<NetworkInterface>();
            foreach (NetworkInterface adapter in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (adapter.OperationalStatus == OperationalStatus.Up
                    && adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback)
                {
                    adapters.Add(adapter);
                }
            }
            return adapters;
        }
    }
}
