/*
 * Shows four check boxes, one for each detailed trace of the desktop client, and keeps each in
 * step with its switch in the RegistryConfiguration set through Configuration. refreshContent
 * copies the stored states into the boxes while showing is set, so the shared CheckedChanged
 * handler, which writes back whichever box changed, ignores those updates. The ITraceConfigUI
 * calls act on the stored values directly: traceOnOff touches only the verbose trace and
 * setDefaultTraceSettings clears all four. Neither of them redraws the boxes. The trace methods
 * return without effect while Configuration is null.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using OCDIAG.Data;

namespace OCDIAG.Forms
{
    /// <summary>
    /// The desktop client's detailed traces, kept as registry values through its
    /// RegistryConfiguration: DLC verbose (DlcTraceVerbose), DLC XML content (DLCTraceXMLContent),
    /// DLC transform verbose (DLCTransformTraceVerbose) and the Citrix ICA channel (ICATrace).
    /// Switching the trace switches the DLC verbose trace.
    /// </summary>
    public class UC_Logging_Control : UserControl, ITraceConfigUI
    {
        private GroupBox groupBox;
        private CheckBox verboseCheckBox;
        private CheckBox xmlContentCheckBox;
        private CheckBox transformVerboseCheckBox;
        private CheckBox icaCheckBox;
        /// <summary>
        /// True only while refreshContent sets the boxes; without it, each assignment would write
        /// the same value straight back to the registry.
        /// </summary>
        private bool showing = false;

        public UC_Logging_Control()
        {
            groupBox = new GroupBox();
            // The boxes form a two-by-two grid, with x 12 and 290 for the columns and y 20 and 44
            // for the rows; each box is 260 wide, so it fits within the 278-pixel column step.
            verboseCheckBox = newCheckBox("DLC verbose trace", 12, 20);
            xmlContentCheckBox = newCheckBox("DLC XML content trace", 12, 44);
            transformVerboseCheckBox = newCheckBox("DLC transform verbose trace", 290, 20);
            icaCheckBox = newCheckBox("Citrix ICA channel trace", 290, 44);

            SuspendLayout();
            groupBox.Dock = DockStyle.Fill;
            groupBox.Text = "";
            groupBox.Controls.Add(verboseCheckBox);
            groupBox.Controls.Add(xmlContentCheckBox);
            groupBox.Controls.Add(transformVerboseCheckBox);
            groupBox.Controls.Add(icaCheckBox);
            Controls.Add(groupBox);
            ResumeLayout(false);

            TraceConfigurationInformer.getInstance().add(this);
        }

        private CheckBox newCheckBox(string text, int x, int y)
        {
            CheckBox checkBox = new CheckBox();
            checkBox.Location = new Point(x, y);
            checkBox.Size = new Size(260, 22);
            checkBox.Text = text;
            // All four boxes share one handler, which tells them apart by reference.
            checkBox.CheckedChanged += checkBox_CheckedChanged;
            return checkBox;
        }

        public Defaults.APLICATION Application { get; set; }

        public RegistryConfiguration Configuration { get; set; }

        public string Title
        {
            get { return groupBox.Text; }
            set { groupBox.Text = value ?? ""; }
        }

        public void refreshContent()
        {
            if (Configuration == null)
            {
                return;
            }
            showing = true;
            // The finally block clears showing even if a registry read throws, so later clicks are
            // not ignored.
            try
            {
                verboseCheckBox.Checked = Configuration.isVerboseTraceOn();
                xmlContentCheckBox.Checked = Configuration.isXmlContentTraceOn();
                transformVerboseCheckBox.Checked = Configuration.isTransformVerboseTraceOn();
                icaCheckBox.Checked = Configuration.isTraceCitrixICAChannelOn();
            }
            finally
            {
                showing = false;
            }
        }

        public void traceOnOff(bool on)
        {
            if (Configuration == null)
            {
                return;
            }
            // Only the DLC verbose trace follows the general switch; the other three keep their
            // states.
            if (on)
                Configuration.setTraceVerboseOn();
            else
                Configuration.setTraceVerboseOff();
        }

        /// <summary>
        /// The default is: all detailed traces off.
        /// </summary>
        public void setDefaultTraceSettings()
        {
            if (Configuration == null)
            {
                return;
            }
            // The boxes keep showing the old states until refreshContent runs.
            Configuration.setTraceVerboseOff();
            Configuration.setTraceXmlContentOff();
            Configuration.setTraceTransformVerboseOff();
            Configuration.setTraceCitrixICAChannelOff();
        }

        public void adjustTraceSettings()
        {
            refreshContent();
        }

        public void traceRootChanged()
        {
            refreshContent();
        }

        private void checkBox_CheckedChanged(object sender, EventArgs e)
        {
            if (showing || Configuration == null)
            {
                return;
            }
            // The sender is cast directly, so the handler expects to be attached only to the four
            // boxes made by newCheckBox.
            CheckBox checkBox = (CheckBox)sender;
            bool on = checkBox.Checked;
            if (checkBox == verboseCheckBox)
            {
                if (on) Configuration.setTraceVerboseOn(); else Configuration.setTraceVerboseOff();
            }
            else if (checkBox == xmlContentCheckBox)
            {
                if (on) Configuration.setTraceXmlContentOn(); else Configuration.setTraceXmlContentOff();
            }
            else if (checkBox == transformVerboseCheckBox)
            {
                if (on) Configuration.setTraceTransformVerboseOn(); else Configuration.setTraceTransformVerboseOff();
            }
            else if (checkBox == icaCheckBox)
            {
                if (on) Configuration.setTraceCitrixICAChannelOn(); else Configuration.setTraceCitrixICAChannelOff();
            }
        }
    }
}
