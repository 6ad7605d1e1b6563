/*
 * Recurrence data for a conference: raw calendar bytes, a series flag, schedule time, duration, a
 * change mask and the list of per-occurrence exceptions.
 */
namespace PridaLor.Connector.Dto
{
    public class RecurrenceInformationDTO
    {
        public byte[] calendarData { get; set; }

        public int[] changeMask { get; set; }

        public int duration { get; set; }

        public RecurrenceExceptionDTO[] exceptionList { get; set; }

        public bool isSeries { get; set; }

        public string scheduleTime { get; set; }
    }
}
