/*
 * Edits the web-access address, port and HTTPS flag stored in a Credentials object, with a
 * Connection's server as the default address. The constructor loads the stored values into the
 * controls and ApplyChanges writes them back. The two checkbox handlers keep the server box in
 * step: toggling the default-server box refills or unlocks the server text, then always runs the
 * HTTPS handler, which rewrites the scheme prefix and the port. The default-server handler fills
 * the box from a copy of the server taken at construction, while ApplyChanges reads the
 * Connection's current server.
 */
using System;

using Siemens.OptiClient.Serialization;
using Siemens.OptiClient.Forms;

using Siemens.OptiClient.SharedServices.Params;

using Siemens.Runtime;

namespace Siemens.OptiClient.SharedServices.Options
{
	public class CredentialsOptionControl : OptionControl
	{
		private Credentials m_param;
		private Connection _paramConnection;
		private Frame frameCredentials;
        private Siemens.OptiClient.Forms.Label labelServer;
        private Textbox textboxPort;
        private Label labelPort;
        private Checkbox checkBoxHttps;
        private Checkbox checkboxDefaultServer;
        private Textbox textboxServer;

        /// <summary>
        /// Connection server copied once in the constructor; the default-server handler shows this
        /// value.
        /// </summary>
        private string m_sConnectionServer;

        public CredentialsOptionControl(Credentials paramCredentials, Connection paramConnection)
		{
            // Must run first, because every following line reads or sets the controls it creates.
            InitializeComponent();

            this.m_sConnectionServer = paramConnection.Server;
            
            m_param = paramCredentials;
            this._paramConnection = paramConnection;
            if (string.IsNullOrEmpty(m_param.RulesView) && !string.IsNullOrEmpty(paramConnection.Server))
            {
                if (checkBoxHttps.Checked)
                {
                    m_param.RulesView = "https://" + _paramConnection.Server;
                }
                else
                {
                    m_param.RulesView = "http://" + _paramConnection.Server;
                }
            }

            // Setting Checked to a new value raises checkBoxHttps_CheckedChanged, which rewrites
            // the server box before the rest of the constructor runs.
            checkBoxHttps.Checked = m_param.UseHttps;
            if (m_param.UseDefaultServer)
            {
                if (!m_param.RulesView.Replace("https://", "").Replace("http://", "").Equals(_paramConnection.Server))
                {
                    m_param.UseDefaultServer = false;
                    checkboxDefaultServer.Checked = false;
                    
                    textboxServer.Enabled = true;
                    labelServer.Enabled = true;
                }
                else
                {
                    checkboxDefaultServer.Checked = true;
                   
                    textboxServer.Enabled = false;
                    labelServer.Enabled = false;
                }
            }
            else
            {
                checkboxDefaultServer.Checked = false;
               
                textboxServer.Enabled = true;
                labelServer.Enabled = true;
            }

            // Called explicitly because the Checked assignments above raise the event only when
            // the value changes; this fixes the server text and the scheme prefix.
            checkboxDefaultServer_CheckedChanged(this, null);
            // Set after the handler runs, so the stored port replaces whatever the handler's port
            // swap left.
            textboxPort.Text = m_param.RulesPort;
        }

        #region INITIALIZE_COMPONENTS

        private void InitializeComponent()
		{
            this.frameCredentials = new global::Siemens.OptiClient.Forms.Frame();
            this.checkboxDefaultServer = new global::Siemens.OptiClient.Forms.Checkbox();
            this.checkBoxHttps = new global::Siemens.OptiClient.Forms.Checkbox();
            this.textboxPort = new global::Siemens.OptiClient.Forms.Textbox();
            this.labelPort = new global::Siemens.OptiClient.Forms.Label();
            this.labelServer = new global::Siemens.OptiClient.Forms.Label();
            this.textboxServer = new global::Siemens.OptiClient.Forms.Textbox();
            this.frameCredentials.SuspendLayout();
            this.SuspendLayout();
            // 
            // frameCredentials
            // 
            this.frameCredentials.Controls.Add(this.checkboxDefaultServer);
            this.frameCredentials.Controls.Add(this.checkBoxHttps);
            this.frameCredentials.Controls.Add(this.textboxPort);
            this.frameCredentials.Controls.Add(this.labelPort);
            this.frameCredentials.Controls.Add(this.labelServer);
            this.frameCredentials.Controls.Add(this.textboxServer);
            this.frameCredentials.Location = new System.Drawing.Point(4, 4);
            this.frameCredentials.Name = "frameCredentials";
            this.frameCredentials.Size = new System.Drawing.Size(468, 142);
            this.frameCredentials.TabIndex = 0;
            this.frameCredentials.TabStop = false;
            this.frameCredentials.Text = "PridaLor Provider Web-Access";
            // 
            // checkboxDefaultServer
            // 
            this.checkboxDefaultServer.Checked = true;
            this.checkboxDefaultServer.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkboxDefaultServer.Location = new System.Drawing.Point(9, 19);
            this.checkboxDefaultServer.Name = "checkboxDefaultServer";
            this.checkboxDefaultServer.Size = new System.Drawing.Size(303, 28);
            this.checkboxDefaultServer.TabIndex = 4;
            this.checkboxDefaultServer.Text = "Use default Connection Address";
            this.checkboxDefaultServer.UseVisualStyleBackColor = false;
            this.checkboxDefaultServer.CheckedChanged += new System.EventHandler(this.checkboxDefaultServer_CheckedChanged);
            // 
            // checkBoxHttps
            // 
            this.checkBoxHttps.Location = new System.Drawing.Point(9, 47);
            this.checkBoxHttps.Name = "checkBoxHttps";
            this.checkBoxHttps.Size = new System.Drawing.Size(303, 28);
            this.checkBoxHttps.TabIndex = 3;
            this.checkBoxHttps.Text = "Secure Communication over HTTPS";
            this.checkBoxHttps.UseVisualStyleBackColor = false;
            this.checkBoxHttps.CheckedChanged += new System.EventHandler(this.checkBoxHttps_CheckedChanged);
            // 
            // textboxPort
            // 
            this.textboxPort.CharacterRestriction = Siemens.Windows.Forms.CharacterRestrictions.Numbers;
            this.textboxPort.Location = new System.Drawing.Point(160, 104);
            this.textboxPort.MaxLength = 5;
            this.textboxPort.Name = "textboxPort";
            this.textboxPort.Size = new System.Drawing.Size(40, 20);
            this.textboxPort.TabIndex = 2;
            this.textboxPort.Tag = "";
            // 
            // labelPort
            // 
            this.labelPort.Location = new System.Drawing.Point(6, 104);
            this.labelPort.Name = "labelPort";
            this.labelPort.Size = new System.Drawing.Size(91, 20);
            this.labelPort.TabIndex = 0;
            this.labelPort.Text = "Port:";
            // 
            // labelServer
            // 
            this.labelServer.Location = new System.Drawing.Point(6, 78);
            this.labelServer.Name = "labelServer";
            this.labelServer.Size = new System.Drawing.Size(142, 20);
            this.labelServer.TabIndex = 0;
            this.labelServer.Text = "Server:";
            // 
            // textboxServer
            // 
            this.textboxServer.Location = new System.Drawing.Point(160, 76);
            this.textboxServer.MaxLength = 260;
            this.textboxServer.Name = "textboxServer";
            this.textboxServer.Size = new System.Drawing.Size(293, 20);
            this.textboxServer.TabIndex = 1;
            this.textboxServer.Tag = "";
            // 
            // CredentialsOptionControl
            // 
            this.Controls.Add(this.frameCredentials);
            this.HelpContextId = 63120;
            this.Name = "CredentialsOptionControl";
            this.Size = new System.Drawing.Size(478, 348);
            this.Text = "Web-Access";
            this.frameCredentials.ResumeLayout(false);
            this.frameCredentials.PerformLayout();
            this.ResumeLayout(false);

		}
        #endregion

        public override void ApplyChanges()
		{

            // With the default on, the address is rebuilt from the connection's current server; an
            // empty server gives an empty address.
            if(checkboxDefaultServer.Checked)
            {
                if (!string.IsNullOrEmpty(_paramConnection.Server))
                {

                    if (checkBoxHttps.Checked)
                    {
                        m_param.RulesView = "https://" + _paramConnection.Server;
                    }
                    else
                    {
                        m_param.RulesView = "http://" + _paramConnection.Server;
                    } 
                }
                else
                {
                    m_param.RulesView = string.Empty;
                }
            }
            else
            {
                if (textboxServer.Text.ToLowerInvariant().StartsWith("http"))
                {
                    m_param.RulesView = textboxServer.Text;
                }
                else if (checkBoxHttps.Checked)
                {
                    m_param.RulesView = "https://" + textboxServer.Text;
                }
                else
                {
                    m_param.RulesView = "http://" + textboxServer.Text;
                }
            }

			m_param.RulesPort = textboxPort.Text;
            m_param.UseHttps = checkBoxHttps.Checked;
            m_param.UseDefaultServer = checkboxDefaultServer.Checked;
		}

        private void checkBoxHttps_CheckedChanged(object sender, EventArgs e)
        {
            // An empty box is first filled from the stored address, so the re-prefixing below has
            // text to work on.
            if (string.IsNullOrEmpty(textboxServer.Text))
            {
                textboxServer.Text = m_param.RulesView;
            }

            // Both schemes are stripped before one prefix is added, so repeated toggling never
            // stacks prefixes.
            textboxServer.Text = textboxServer.Text.Replace("https://", "");
            textboxServer.Text = textboxServer.Text.Replace("http://", "");

            if (checkBoxHttps.Checked)
            {
                textboxServer.Text = "https://" + textboxServer.Text;
            }
            else
            {
                textboxServer.Text = "http://" + textboxServer.Text;
            }

            // The port is swapped only while it holds one of the pair 7789/8443, moving to the
            // value that matches the chosen scheme. Any other port is left as typed.
            if(textboxPort.Text == "7789" || textboxPort.Text == "8443")
            {
                if (checkBoxHttps.Checked)
                {
                    textboxPort.Text = "8443";
                }
                else
                {
                    textboxPort.Text = "7789";
                }
            }
        }

        private void checkboxDefaultServer_CheckedChanged(object sender, EventArgs e)
        {
            if (checkboxDefaultServer.Checked)
            {
                // Refills the box from the copy taken at construction, overwriting any hand-typed
                // server.
                textboxServer.Text = this.m_sConnectionServer;
                textboxServer.Enabled = false;
                labelServer.Enabled = false;
            }
            else
            {
                textboxServer.Enabled = true;
                labelServer.Enabled = true;
            }
            // Runs on both branches, so the visible text always carries the scheme of the HTTPS
            // box.
            checkBoxHttps_CheckedChanged(this, null);
        }
    }
}
