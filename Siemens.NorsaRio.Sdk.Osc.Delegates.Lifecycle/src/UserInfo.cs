/*
 * Carries a message for showMessageWindow: the main text, extra detail, a window title and a
 * severity, all read-only after construction, with ToString giving a one-element markup string.
 */
using System;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Lifecycle
{
    public class UserInfo
    {
        public enum UserInfoStatus
        {
            STATUS_UNKNOWN, // Status is not set
            STATUS_WARN, // Status is warning
            STATUS_ERROR, // Status is error
            STATUS_OK, // Status is ok
            /// <summary>
            /// ERROR, WARNING and INFO share values with the STATUS_ constants, so for example INFO
            /// equals STATUS_OK (3) and the two cannot be told apart.
            /// </summary>
            ERROR = STATUS_ERROR, // Information is an error
            WARNING = STATUS_WARN, // Information is a warning
            INFO = STATUS_OK // Information only
        }

        private readonly String titleField;
        private readonly String infoField;
        private readonly String additionalInfoField;
        private readonly UserInfoStatus statusField;

        /// <summary>
        /// The parameter order is info, additionalInfo, title, status: title comes third, even
        /// though it is the first field assigned.
        /// </summary>
        public UserInfo(String info, String additionalInfo, String title,
			UserInfoStatus status)
		{
			this.titleField = title;
			this.additionalInfoField = additionalInfo;
			this.infoField = info;
			this.statusField = status;
		}

		public String getInfo()
		{
			return this.infoField;
		}

		public String getTitle()
		{
			return this.titleField;
		}

		public String getAdditionalInfo()
		{
			return this.additionalInfoField;
		}

		public UserInfoStatus getStatus()
		{
			return this.statusField;
		}

		public override String ToString()
		{
			// Because of the aliases, an enum name printed here may be any name sharing that
			// value, so INFO may appear as STATUS_OK.
			return "<UserInfo Info=\"" + this.infoField + "\" AdditionalInfo=\""
				 + this.additionalInfoField + "\" Title=\"" + this.titleField
                 + "\"UserInfoStatus=\"" + this.statusField.ToString()
                 + "\" /UserInfo>\n";
		}
    }
}
