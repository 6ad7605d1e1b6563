/*
 * Describes one journal entry: two CallerInfo arrays, identifiers, a CallType and a CallDirection,
 * three device strings plus two internal ones, and a created time and a duration kept as unparsed
 * strings. The constructor stores every argument as given, the getters return them without
 * copying, and ToString flattens everything into one XML-like line that embeds the
 * CallerInfo.ToString output.
 */
using System;
using System.Text;
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Journal
{
    public class JournalRecord
    {
        #region Private Fields

        /// <summary>
        /// Both caller arrays are iterated in ToString, so they must be non-null there; empty
        /// arrays are fine and add nothing.
        /// </summary>
        private CallerInfo[] callerInfoBField;
        private CallerInfo[] callerInfoCField;
        private String callGroupIdField;
        private String callIdField;
        private CallType callTypeField;
        /// <summary>
        /// Time and duration are stored as strings, so no format or unit is checked here.
        /// </summary>
        private String createdTimeField;
        private String deviceAField;
        private String deviceBField;
        private String deviceCField;
        private CallDirection directionField;
        private String durationField;
        private String recordIdField;
        private String intDevBField;
        private String intDevCField;

        #endregion Private Fields

        #region Public Constructors

        /// <summary>
        /// All fourteen arguments are assigned one to one in parameter order; nothing is validated,
        /// so nulls and empty strings are kept.
        /// </summary>
        public JournalRecord(CallerInfo[] callerInfoB, CallerInfo[] callerInfoC, string callGroupId, string callId, CallType callType, string createdTime, string deviceA, string deviceB, string deviceC, CallDirection direction, string duration, string recordId, string intDevB, string intDevC)
        {
            callerInfoBField = callerInfoB;
            callerInfoCField = callerInfoC;
            callGroupIdField = callGroupId;
            callIdField = callId;
            callTypeField = callType;
            createdTimeField = createdTime;
            deviceAField = deviceA;
            deviceBField = deviceB;
            deviceCField = deviceC;
            directionField = direction;
            durationField = duration;
            recordIdField = recordId;
            intDevBField = intDevB;
            intDevCField = intDevC;
        }

        #endregion Public Constructors

        #region Public Methods

        /// <summary>
        /// Returns the stored array reference, so callers share it with the record.
        /// </summary>
        public CallerInfo[] getCallerInfoB()
        {
            return callerInfoBField;
        }

        public CallerInfo[] getCallerInfoC()
        {
            return callerInfoCField;
        }

        public String getCallGroupID()
        {
            return callGroupIdField;
        }

        public String getCallId()
        {
            return callIdField;
        }

        public CallType getCallType()
        {
            return callTypeField;
        }

        public String getCreatedTime()
        {
            return createdTimeField;
        }

        public String getDeviceA()
        {
            return deviceAField;
        }

        public String getDeviceB()
        {
            return deviceBField;
        }

        public String getDeviceC()
        {
            return deviceCField;
        }

        public CallDirection getCallDirection()
        {
            return directionField;
        }

        public String getCallDuration()
        {
            return durationField;
        }

        public String getRecordID()
        {
            return recordIdField;
        }

        public String getInternalDeviceB()
        {
            return intDevBField;
        }

        public String getInternalDeviceC()
        {
            return intDevCField;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            // Each CallerInfo's text, including its own quotes and newline, is appended between
            // this attribute's quotes; two entries give two <CallerInfo .../CallerInfo> lines back
            // to back.
            sb.Append("<JournalRecord CallerInfoB=\"");
            foreach (CallerInfo callerInfo in callerInfoBField)
                sb.Append(callerInfo.ToString());
            sb.Append("\" CallerInfoC=\"");
            foreach (CallerInfo callerInfo in callerInfoCField)
                sb.Append(callerInfo.ToString());
            // Null string fields render as empty through concatenation, and the enums render as
            // member names, for example CallType 10 as Internal.
            sb.Append("\" CallGroupID=\"" + callGroupIdField + "\" CallType=\"" + callTypeField.ToString() +
                "\" CallID=\"" + callIdField + "\" CreatedTime=\"" + createdTimeField + "\" DeviceA=\"" + deviceAField + "\" DeviceB=\"" +
                deviceBField + "\" DeviceC=\"" + deviceCField + "\" Direction=\"" + directionField.ToString() + "\" Duration=\"" + durationField + "\" RecordID=\"" +
                recordIdField + "\" IntDeviceB=\"" + intDevBField + "\" IntDevC=\"" + intDevCField + "\" /JournalRecord>\n");

            return sb.ToString();
        }
        #endregion Public Methods
    }
}
