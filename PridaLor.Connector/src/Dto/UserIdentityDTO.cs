/*
 * Wraps a fully qualified user id; it is the argument type of GetDeviceList.
 */
namespace PridaLor.Connector.Dto
{
    public class UserIdentityDTO
    {
        public string fullyQualifiedUserId { get; set; }
    }
}
