/*
 * Array of telephone numbers; this class does not derive from ServiceResultArgs.
 */
namespace PridaLor.Connector.Dto
{
    public class GetTelNumbersResultArgs
    {
        public GetTelnumbersReply[] TelNumbers { get; set; }
    }
}
