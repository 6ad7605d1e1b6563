#region

#endregion


namespace Siemens.Symphonia.Services.Exceptions
{
    #region

    #endregion

    /// <summary>
    ///  Summary description for SymphoniaLogonConfigurationException.
    /// </summary>
    public class SymphoniaLogonConfigurationException : SymphoniaException
    {
        /// <summary>
        /// Initializes a new instance of the SymphoniaException class with a specified error
        /// type, an error code, a detail and a specified inner ApplicationException
        /// </summary>
        /// <param name="ErrorType">Message that describes the exception</param>
        /// <param name="Message">Message of exception</param>
        /// <param name="ErrorCode">Code of exception from concatenated message, e.g. "SY-0001"</param>
        /// <param name="Detail">Details of exception</param>
        /// <param name="NodesText">Nodetext of error</param>
        /// <param name="InnerException">The inner soap exception</param>
        public SymphoniaLogonConfigurationException(SymphoniaException.ErrorTypes ErrorType, string Message, 
                                                    string ErrorCode, string Detail, string NodesText, 
                                                    System.Web.Services.Protocols.SoapException InnerException)
            : base(ErrorType, Message, ErrorCode, Detail, NodesText, InnerException)
        {
        }

        /// <summary>
        /// Initializes a new instance of the SymphoniaException class with a specified error
        /// type, an error code, a detail, problemtext, solutiontext and a specified inner AppliationException
        /// </summary>
        /// <param name="ErrorType">Message that describes the exception</param>
        /// <param name="Message">Message of exception</param> 
        /// <param name="ErrorCode">Code of exception from concatenated message, e.g. "SY-0001"</param>
        /// <param name="Detail">Details of exception</param>
        /// <param name="NodesText">Nodetext of error</param>
        /// <param name="InnerException">The inner soap exception</param>
        /// <param name="ProblemText">Problem description</param>
        /// <param name="SolutionText">Solution description</param>
        public SymphoniaLogonConfigurationException(SymphoniaException.ErrorTypes ErrorType, string Message, 
                                                    string ErrorCode, string Detail, string NodesText,
                                                    System.Web.Services.Protocols.SoapException InnerException, 
                                                    string ProblemText, string SolutionText) :
                                                    base(ErrorType, Message, ErrorCode, Detail, NodesText, 
                                                    ProblemText, SolutionText, InnerException)
        {
        }

        /// <summary>
        /// Output of SymphoniaLogonConfigurationException.
        /// </summary>
        /// <returns>Returns a string representation of SymphoniaLogonConfigurationException</returns>
        public override string ToString()
        {
            // Adds nothing to the base text, so the output still starts with "SymphoniaException".
            return base.ToString();
        } 
    }
}
