/*
 * Per-user web data, holding both link and webLink strings alongside user id, state and change
 * mask.
 */
namespace PridaLor.Connector.Dto
{

    public class WebUserDTO
    {

        public int[] changeMask { get; set; }

        public string link { get; set; }

        public int state { get; set; }

        public string userId { get; set; }

        public string webLink { get; set; }
    }
}
