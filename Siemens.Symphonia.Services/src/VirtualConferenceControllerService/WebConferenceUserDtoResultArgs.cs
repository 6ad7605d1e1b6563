/*
 * Holds the outcome of a web conference user call. An instance starts out unsuccessful with no DTO
 * and is filled in later through the internal ChangeTo overloads. Given a DTO, the result becomes
 * successful and stores it. Given null, it becomes a failure with a message, and ToString reports
 * either the base text or the user's name.
 */
using System;
using System.Text;
using Siemens.Symphonia.Services.VirtualConferenceControllerWebService;

namespace Siemens.Symphonia.Services.VirtualConferenceControllerService
{
    public class WebConferenceUserDtoResultArgs : ServiceResultArgs
    {
        private WebConferenceUserDTO m_dtoWebConferenceUser;

        public WebConferenceUserDtoResultArgs()
            : base(false)
        {
        }

        public WebConferenceUserDTO Dto
        {
            get { return m_dtoWebConferenceUser; }
        }

        /// <summary>
        /// Lets code in this assembly turn the result into a failure built from an exception.
        /// </summary>
        internal void ChangeTo(Exception ex)
        {
            base.ChangeTo(ex);
        }

        internal void ChangeTo(WebConferenceUserDTO dtoUser)
        {
            if (null == dtoUser)
            {
                // A null DTO is reported as a failure, so the stored DTO is not replaced.
                ChangeTo("No valid DTO was found", "");
                return;
            }

            ChangeTo(true);
            m_dtoWebConferenceUser = dtoUser;
        }

        /// <summary>
        /// Return a description of this object
        /// </summary>
        /// <returns>A string that describes this object instance</returns>
        public override string ToString()
        {
            // On failure the base description is used, so the DTO is never read.
            if (false == Successful)
            {
                return base.ToString();
            }

            StringBuilder sb = new StringBuilder();

            if (null == m_dtoWebConferenceUser)
            {
                sb.Append("No ConferenceUserDTO");
            }
            else
            {
                sb.Append ("UserId = '" + m_dtoWebConferenceUser.name + "'");
            }

            return sb.ToString();
        }
    }
}
