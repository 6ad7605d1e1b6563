using System;
using OCDIAG.Data;

namespace OCDIAG.Forms
{
    /// <summary>
    /// Trace switch of the Outlook (VSTO) add-in, which logs through log4net with
    /// %APPDATA%\Siemens\Fusion\Outlook\log4net_outlook.xml: trace on is level DEBUG, off and the
    /// default are level ERROR.
    /// </summary>
    public class VSTO_Control : Log4NetControl
    {
        public VSTO_Control()
        {
            setConfigPath(Environment.GetEnvironmentVariable("APPDATA") + "\\Siemens\\Fusion\\Outlook\\log4net_outlook.xml");
        }

        public Defaults.APLICATION Application { get; set; }
    }
}
