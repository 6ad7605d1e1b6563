using System;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Tools;
using Siemens.PridaLor.Fusion.Office2010.Outlook.Lifecycle;
using Microsoft.Office.Interop.Outlook;
using PridaLor.Logger;
namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Common.Communication
{
    /// <summary>
    /// Builds the resolver and address for a mail item on construction and keeps the sender's
    /// PridaLor-ID cache entry up to date.
    /// </summary>
    public class AddressHandler
    {
        private MailItem item;
                        
        private ICommunicationAddressResolver resolver;
        private ICommunicationAddress address;

        /// <summary>
        /// Conversion method between MailItem <==> PhoneNumber and/or CommunicationAddress
        /// </summary>
        public AddressHandler(MailItem item, PhoneNumber.FindMode find = PhoneNumber.FindMode.FIND_STANDARD)
        {
            this.item = item;
            resolver = getResolver(item);
            // Resolution happens in the constructor, so Address reflects the item as it was at
            // construction.
            address = detectCommunicationAddress(resolver, find);
            
            if (address != null)
            {
                PridaLorNamesCache cache = PridaLorNamesCache.Instance;
                string osAddress = cache.getPridaLorID(item.SenderEmailAddress);

                // An empty cache result means the sender is not cached or the entry expired; the
                // freshly resolved address is stored as is.
                if (string.IsNullOrWhiteSpace(osAddress))
                {
                    // it is the first time we ask about cache item or the cache item expired
                    cache.updateCache(item.SenderEmailAddress, address.getPridaLorAddress());
                    return;
                }
                else if (osAddress != address.getPridaLorAddress())
                {
                    // if cached information says they are not in pridalor but another scan returns a value
                    if (osAddress != "notinpridalor" || !string.IsNullOrWhiteSpace(address.getPridaLorAddress()))
                    {
                        cache.updateCache(item.SenderEmailAddress, address.getPridaLorAddress());
                    }
                }
            }
        }

        public ICommunicationAddress Address
        {
            get { return address;  }
        }

        public ICommunicationAddressResolver Resolver
        {
            get { return resolver;  }
        }

        public static ICommunicationAddress detectCommunicationAddress(ICommunicationAddressResolver resolver, PhoneNumber.FindMode find = PhoneNumber.FindMode.FIND_STANDARD)
        {
            // The false argument is passed straight to resolve; its meaning is defined by the
            // resolver.
            return resolver == null ? null : resolver.resolve(find, false);
        }

        public static ICommunicationAddressResolver getResolver(MailItem mailItem)
        {
            ICommunicationAddressResolver resolver = null;

            // Any failure, including a failed availability check, yields a null resolver, so
            // callers get a null address and no exception.
            try
            {
                // ignore enrl messages if pridalor is not available
                if (PridaLorLifecycleManager.getInstance().isPridaLorAvailable())
                {
                    resolver = CommunicationAddressResolverFactory.getCommunicationAddressResolver( mailItem);
                }
            }
            catch (System.Exception)
            {
            }

            return resolver;
        }
    }
}
