/*
 * One telephone number together with its integer phone type code.
 */
namespace PridaLor.Connector.Dto
{
    public class GetTelnumbersReply
    {
        public int phoneType { get; set; }
        public string phoneNumber { get; set; }
    }
}
