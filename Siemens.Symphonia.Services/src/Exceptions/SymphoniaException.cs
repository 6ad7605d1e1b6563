#region

#endregion


namespace Siemens.Symphonia.Services.Exceptions
{
    #region

    #endregion

    /// <summary>
    /// SymphoniaException
    /// </summary>
    public class SymphoniaException : System.Exception
    {
        /// <summary>
        /// this.m_eErrorType contains a convenient reason of the
        /// exception. see the enumeration ErrorTypes to check all possible values
        /// </summary>
        private SymphoniaException.ErrorTypes m_eErrorType;

        /// <summary>
        /// this.m_sErrorCode contains a specific SymphoniaError code
        /// </summary>
        private string m_sErrorCode;

        /// <summary>
        /// this.m_sErrorTypeString contains a ErrorType as string
        /// </summary>
        private string m_sErrorTypeString;

        /// <summary>
        /// this.m_sDetail contains additional text about a SymphoniaException
        /// </summary>
        private string m_sDetail;

        /// <summary>
        /// this.m_sNodesText e.g. Authentication, Symphonia
        /// </summary>
        private string m_sNodesText;
        
        /// <summary>
        /// this.m_sProblemText
        /// </summary>
        private string m_sProblemText = "";

        /// <summary>
        /// this.m_sSolutionText
        /// </summary>
        private string m_sSolutionText = "";

        /// <summary>
        /// Initializes a new instance of the SymphoniaException class with a specified error
        /// type, an error code, a detail and a specified inner System.Web.Services.Protocols.SoapException
        /// </summary>
        /// <param name="eErrorType">message that describes the exception</param>
        /// <param name="sMessage">Message of exception</param>
        /// <param name="sErrorCode">Code of exception from concatenated message, e.g. "SY-0001"</param>
        /// <param name="sDetail">Details of exception</param>
        /// <param name="sNodesText">nodetext of error</param>
        /// <param name="InnerException">the inner soap exception</param>
        public SymphoniaException(SymphoniaException.ErrorTypes eErrorType, string sMessage,
                                  string sErrorCode, string sDetail, string sNodesText, System.Web.Services.Protocols.SoapException InnerException)
            : base(string.IsNullOrEmpty(sMessage) ? sDetail : sMessage, InnerException)
        {
            // The base message falls back to sDetail when sMessage is null or empty, so Message is
            // never empty while a detail exists.
            this.m_eErrorType = eErrorType;
            // The type string is derived from the enum name, so ErrorTypeString always matches
            // ErrorType for this constructor.
            this.m_sErrorTypeString = this.m_eErrorType.ToString();
            this.m_sErrorCode = sErrorCode;
            this.m_sDetail = sDetail;
            this.m_sNodesText = sNodesText;
        }

        /// <summary>
        /// Initializes a new instance of the SymphoniaException class with a specified error
        /// type, an error code, a detail, problemtext, solutiontext and a specified inner System.Web.Services.Protocols.SoapException
        /// </summary>
        /// <param name="eErrorType">message that describes the exception</param>
        /// <param name="sMessage">Message of exception</param>
        /// <param name="sErrorCode">Code of exception from concatenated message, e.g. "SY-0001"</param>
        /// <param name="sDetail">Details of exception</param>
        /// <param name="sNodesText">Nodetext of error</param>
        /// <param name="sProblemText">Problem description</param>
        /// <param name="sSolutionText">Solution description</param>
        /// <param name="InnerException">The inner soap exception</param>
        public SymphoniaException(SymphoniaException.ErrorTypes eErrorType, string sMessage,
                                  string sErrorCode, string sDetail, string sNodesText, 
                                  string sProblemText, string sSolutionText, System.Web.Services.Protocols.SoapException InnerException) :
                                  base(string.IsNullOrEmpty(sMessage) ? sDetail : sMessage, InnerException)
        {
            // Same as the shorter constructor, plus problem and solution texts; those two stay
            // empty strings when the other constructors are used.
            this.m_eErrorType = eErrorType;
            this.m_sErrorTypeString = this.m_eErrorType.ToString();
            this.m_sErrorCode = sErrorCode;
            this.m_sDetail = sDetail;
            this.m_sNodesText = sNodesText;
            this.m_sProblemText = sProblemText;
            this.m_sSolutionText = sSolutionText;
        }

        /// <summary>
        /// Initializes a new instance of the SymphoniaException class with a specified error
        /// type string, an error code, a detail and a specified inner System.Web.Services.Protocols.SoapException
        /// </summary>
        /// <param name="sErrorTypeString">message that describes the exception (ErrorType string)</param>
        /// <param name="sMessage">Message of exception</param>
        /// <param name="sErrorCode">Code of exception from concatenated message, e.g. "SY-0001"</param>
        /// <param name="sDetail">Details of exception</param>
        /// <param name="sNodesText">nodetext of error</param>
        /// <param name="InnerException">the inner soap exception</param>
        public SymphoniaException(string sErrorTypeString, string sMessage,
                                  string sErrorCode, string sDetail, string sNodesText, System.Web.Services.Protocols.SoapException InnerException)
            : base(string.IsNullOrEmpty(sMessage) ? sDetail : sMessage, InnerException)
        {
            // A type string the enum cannot name leaves ErrorType as unknown; ErrorTypeString
            // keeps the raw text from the server.
            this.m_eErrorType = SymphoniaException.ErrorTypes.unknown;
            this.m_sErrorTypeString = sErrorTypeString;
            this.m_sErrorCode = sErrorCode;
            this.m_sDetail = sDetail;
            this.m_sNodesText = sNodesText;
        }

        /// <summary>
        /// Gets the symphonia exceptions error code
        /// </summary>
        public string ErrorCode
        {
            get { return this.m_sErrorCode; }
        }

        /// <summary>
        /// Gets the symphonia exceptions details
        /// </summary>
        public string Detail
        {
            get { return this.m_sDetail; }
        }

        /// <summary>
        /// Gets the symphonia exceptions error type
        /// </summary>
        public SymphoniaException.ErrorTypes ErrorType
        {
            get { return this.m_eErrorType; }
        }

        /// <summary>
        /// Gets the ErrorTypeString
        /// </summary>
        public string ErrorTypeString
        {
            get { return this.m_sErrorTypeString; }
        }

        /// <summary>
        /// Gets or sets the symphonia exceptions nodes text
        /// </summary>
        public string NodesText
        {
            // NodesText is the only settable member, so a catcher can relabel the node after
            // construction.
            get { return this.m_sNodesText; }
            set { this.m_sNodesText = value; }
        }

        /// <summary>
        /// Gets the symphonia exceptions problem text
        /// </summary>
        public string ProblemText
        {
            get { return this.m_sProblemText; }
        }

        /// <summary>
        /// Gets the symphonia exceptions solution text
        /// </summary>
        public string SolutionText
        {
            get { return this.m_sSolutionText; }
        }


        /// <summary>
        /// Output of SymphoniaException.
        /// </summary>
        /// <returns>Returns a string representation of SymphoniaException</returns>
        public override string ToString()
        {
            return "SymphoniaException ErrorType: " + this.ErrorTypeString + System.Environment.NewLine +
                   "SymphoniaException Message: " + this.Message + System.Environment.NewLine +
                   "SymphoniaException ErrorCode: " + this.ErrorCode + System.Environment.NewLine +
                   "SymphoniaException NodesText: " + this.NodesText + System.Environment.NewLine +
                   "SymphoniaException Details: " + this.Detail;
        }

        /// <summary>
        /// possible symphonia exceptions error types
        /// </summary>
        public enum ErrorTypes
        {
            /// <summary>
            /// Symphonia runtime exception
            /// </summary>
            SymphoniaRuntimeException,

            /// <summary>
            /// Overload
            /// </summary>
            ServiceOverloadException,

            /// <summary>
            /// Logon failed
            /// </summary>
            LogonFailedException,

            /// <summary>
            /// Passphrase policy exception
            /// </summary>
            PassphrasePolicyException,

            /// <summary>
            /// Passphrase must be changed
            /// </summary>
            PassphraseMustBeChangedException,

            /// <summary>
            /// Passphrase policy exception with information about minimal Passphraselenght
            /// </summary>
            PassphrasePolicyExtendedException,

            /// <summary>
            /// Service failed
            /// </summary>
            ServiceFailedException,

            /// <summary>
            /// User not found or passphrase invalid
            /// </summary>
            UserNotFoundOrPassphraseInvalidException,

            /// <summary>
            /// Connecton to authentication backend failed
            /// </summary>
            ConnectionToAuthenticationBackendFailedException,

            /// <summary>
            /// Authorization denied
            /// </summary>
            AuthorizationException,

            /// <summary>
            /// VCC conferences are not synchronized
            /// </summary>
            VCCConferencesNotSynchronizedException,

            /// <summary>
            /// VCC is not running
            /// </summary>
            VCCException,

            /// <summary>
            /// Presence subscription limit is reached
            /// </summary>
            PresenceSubscriptionLimitReachedException,

            /// <summary>
            /// Address Translator Exception
            /// </summary>
            AddressTranslatorException,

            /// <summary>
            /// User account is locked
            /// </summary>
            UserAccountLockedException,

            /// <summary>
            /// unknown exceptiontype
            /// </summary>
            unknown,
            SoapException,
            SubscriptionLost,
            SubscriptionLimitReached,
            PresenceSubscriptionsLimitReached,
            System_MaxNumberSubscriptionReached
        }
    }
}
