/*
 * Names of two VSTO environment variables, held as constants.
 */
namespace OCDIAG.Data
{
    public class Enviroment
    {
        public const string VSTO_SUPPRESSDISPLAYALERTS = "VSTO_SUPPRESSDISPLAYALERTS";
        public const string VSTO_LOGALERTS = "VSTO_LOGALERTS";
    }
}
