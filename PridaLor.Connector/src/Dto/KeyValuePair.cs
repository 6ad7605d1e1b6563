/*
 * String key and value pair; it is a class distinct from the generic
 * System.Collections.Generic.KeyValuePair.
 */
namespace PridaLor.Connector.Dto
{
    public class KeyValuePair
    {
        public string key { get; set; }
        public string value { get; set; }
    }
}
