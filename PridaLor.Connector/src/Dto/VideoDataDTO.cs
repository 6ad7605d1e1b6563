/*
 * Video state of a conference: integer state, failure reason code and change mask.
 */
namespace PridaLor.Connector.Dto
{
    public class VideoDataDTO
    {
        public int[] changeMask { get; set; }
        public int failedReason { get; set; }
        public int state { get; set; }
    }
}
