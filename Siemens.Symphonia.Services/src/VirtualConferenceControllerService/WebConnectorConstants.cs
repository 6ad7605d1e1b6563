/*
 * Shared constants for the web connector: one property key, the names of property value types, and
 * numeric error codes.
 */
namespace Siemens.Symphonia.Services.VirtualConferenceControllerService
{
	public class WebConnectorConstants
    {
        public const string PROPERTY_KEY_EXTERNALID = "externalId";

        /// <summary>
        /// Type names are upper-case strings matched exactly as written.
        /// </summary>
        public const string PROPERTY_TYPE_STRING = "STRING";
        public const string PROPERTY_TYPE_BOOLEAN = "BOOLEAN";
        public const string PROPERTY_TYPE_INTEGER = "INTEGER";
        public const string PROPERTY_TYPE_PASSWORD_REPLACEABLE = "PASSWORD_REPLACEABLE";
        public const string PROPERTY_TYPE_PASSWORD_SPECIFIC = "PASSWORD_SPECIFIC";

		/// <summary>
		/// The error codes are consecutive, from 10001 to 10004.
		/// </summary>
		public const int ERROR_WC_GENERAL_ERROR = 10001;
		public const int ERROR_WC_NOT_AUTHORIZED = 10002;
		public const int ERROR_WC_INVALID_PARAM = 10003;
		public const int ERROR_WC_NOT_SUPPORTED = 10004;
    }
}
