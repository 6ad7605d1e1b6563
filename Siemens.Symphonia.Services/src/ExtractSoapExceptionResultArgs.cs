/*
 * Result arguments for pulling Symphonia exception details out of a SOAP fault. An instance starts
 * through the base constructor with false. ChangeTo later stores the exception name and message
 * together and then hands true to the inherited ChangeTo.
 */
#region Using Directives


#endregion

namespace Siemens.Symphonia.Services
{
    public class ExtractSoapExceptionResultArgs : ServiceResultArgs
    {
        public ExtractSoapExceptionResultArgs() : base(false){
        }
        private string m_SymphoniaException;
        public string SymphoniaException
        {
            get { return m_SymphoniaException; }
        }
        /// <summary>
        /// Starts as an empty string, while the exception name stays null until ChangeTo runs.
        /// </summary>
        private string m_ExceptionMessage = "";
        public string ExceptionMessage
        {
            get { return m_ExceptionMessage; }
        }
        public void ChangeTo(string SymphoniaException, string ExceptionMessage){
            m_SymphoniaException = SymphoniaException;
            m_ExceptionMessage = ExceptionMessage;
            // This runs only after both fields are stored, so anything reading the result after
            // the switch sees the new name and message.
            ChangeTo(true);
        }
    }
}
