/*
 * One exception within a recurring series, identified by recurrenceId, with schedule time,
 * duration and type code.
 */
namespace PridaLor.Connector.Dto
{
    public class RecurrenceExceptionDTO
    {
        public int duration { get; set; }

        public string recurrenceId { get; set; }

        public string scheduleTime { get; set; }

        public int type { get; set; }
    }
}
