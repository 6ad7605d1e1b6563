/*
 * Creates a new ContactCardWrapper on each call, typed as the abstract wrapper.
 */
namespace Siemens.PridaLor.Fusion.Office2010.Outlook.ContactCard.Wrapper
{
    public class ContactCardWrapperFactory
    {
        public static AbstractContactCardWrapper getWrapper()
        {
            return new ContactCardWrapper();
        }
    }
}
