using System.Windows.Forms;

namespace Siemens.NorsaRio.Office.Conference
{
    /// <summary>
    /// The conference creation dialog's shared state: the phone number the current user dials in
    /// with, once chosen (null until then).
    /// </summary>
    public class CreateConferenceForm : Form
    {
        public static string myCurrentUserPhoneNumber = null;
    }
}
