/*
 * Shows the observations held by TellMeWhenProvider in a two-column grid: the observed user, plus
 * a delete image per row. On load the form registers itself as the provider's simpleCallback,
 * fills rows from getObservations, adds itself as event listener for each observed user and asks
 * the provider to fetch observations again. setObservations rebuilds the grid from a fresh array
 * on the UI thread, and m_iStartObservation decides whether a call is skipped, processed, or
 * followed by another fetch. Deleting a row or pressing Delete All nulls entries in
 * theObservations and sends their ids to deleteObservations. Closing detaches the form from the
 * provider.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using log = global::PridaLor.Logger.LogDispatcher;

using Siemens.NorsaRio.Sdk.Osc.Delegates.Rules;
using Siemens.NorsaRio.Sdk.Osc.Tasks;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Conference;
using Siemens.NorsaRio.Sdk.Osc.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;
using Siemens.NorsaRio.Sdk.Osc.Delegates.TellMeWhen;
using Siemens.NorsaRio.Sdk.Osc.Communication;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Journal;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Configuration;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Target;

using Siemens.PridaLor.Fusion.Office2010.Outlook.Resources;

namespace Siemens.PridaLor.Fusion.Office2010.Outlook.Provider.Forms
{
    public class TellMeWhenOverviewForm : AbstractLifecycleDependendForm, ITellMeWhenProviderListener , TellMeWhenProvider.ISimpleCallback
    {

        /// <summary>
        /// Grid column indices; they must match the order of columns added in InitializeComponent
        /// (user name first, delete image second).
        /// </summary>
        private static int COLUMN_USER = 0;
        private static int COLUMN_DELETE = 1;

        /// <summary>
        /// Array last shown in the grid; deleted entries are set to null in place rather than
        /// removed, so later loops skip them.
        /// </summary>
        private Observation[] theObservations;
        /// <summary>
        /// Observed user ids of the non-null observations, used to register this form as listener
        /// once per user.
        /// </summary>
        private List<string> userIds;

        private static log log = log.Instance;

        /// <summary>
        /// Counter controlling setObservations: above 1 the call is only counted down and ignored;
        /// 1 means process and then request observations again (moving to 0); 0 or below means
        /// process and reset to 1.
        /// </summary>
        private int m_iStartObservation = 1;

        public TellMeWhenOverviewForm()
        {

            log.debug("Constructor");


            InitializeComponent();

            columnUserName.HeaderText = AddinResources.TMWOverviewForm_User;
            columnActionDeleteTMW.HeaderText = "";

            buttonClose.Text = AddinResources.TMWOverviewForm_Close_Text;
            buttonDeleteAll.Text = AddinResources.TMWOverviewForm_DeleteAll_Text;

            buttonDeleteAll.Enabled = isPridaLorAvailable();

        }

        /// <summary>
        /// Chains to the parameterless constructor, then closes the given form if one was passed.
        /// </summary>
        public TellMeWhenOverviewForm(Form parentForm = null) : this ()
        {
            if(parentForm != null)
            {
                parentForm.Close();
            }
        }


        /// <summary>
        /// Re-evaluates provider availability so Delete All is enabled only while it can act.
        /// </summary>
        protected override void refresh()
        {
            buttonDeleteAll.Enabled = isPridaLorAvailable();
        }

        delegate void setObservationsCallback(Observation[] observations);

        /// <summary>
        /// Example after Delete All on 3 observations: the counter is 3, so the first two calls
        /// just drop it to 2 and then 1; the third is processed, triggers startGetObservations and
        /// sets 0; the next processed call resets it to 1 without fetching. A null array leaves the
        /// counter at 1 and fetches nothing.
        /// </summary>
        public void setObservations(Observation[] observations)
        {
            if (m_iStartObservation > 1)
            {
                m_iStartObservation--;
                return;
            }
            if (observations != null)
            {

                // Grid changes must run on the UI thread; the call is re-dispatched there with the
                // same array and this call returns, so the counter logic below runs only once,
                // inside the marshalled call.
                if (this.tmwDataGridView.InvokeRequired)
                {
                    setObservationsCallback d = new setObservationsCallback(setObservations);
                    this.Invoke(d, new object[] { observations });
                    return;
                }
                else
                {
                    // Listener registrations are dropped before the grid is rebuilt and added
                    // again per user below, so users no longer in the list stop being observed by
                    // this form.
                    TellMeWhenProvider.getInstance().removeTellMeWhenEventListener(this);

                    userIds = new List<string>();

                    tmwDataGridView.Rows.Clear();
                    theObservations = observations;
                    foreach (Observation observation in theObservations)
                    {
                        if (observation != null)
                        {
                            string s = observation.getObservedUser();
                            userIds.Add(s);
                            addRow(observation); 
                        }
                    }

                    PerformLayout();

                    if(userIds.Count() > 0)
                    {
                        foreach(string userid in userIds.ToArray())
                        {
                            // Registers with false, whereas Load registers with true.
                            TellMeWhenProvider.getInstance().addTellMeWhenEventListener(this, userid, false);
                        }
                    }

                }
            }
            else
            {
                this.PerformLayout();
            }

            if (m_iStartObservation == 1)
            {
                if (observations != null)
                {
                    TellMeWhenProvider.getInstance().startGetObservations();
                    m_iStartObservation = 0;
                }
            }
            else if (m_iStartObservation <= 0)
            {
                m_iStartObservation = 1;
            }
        }

        private delegate void RemoveRow(int rowIndex);

        /// <summary>
        /// Public entry point for asking the provider to fetch observations again.
        /// </summary>
        public void StartGetObservations()
        {
            TellMeWhenProvider.getInstance().startGetObservations();
        }

        private void TellMeWhenOverviewForm_Load(object sender, EventArgs e)
        {

            // Same row-filling steps as setObservations, but done synchronously on the UI thread
            // during Load with the provider's current array.
            userIds = new List<string>();

            // Registered as simpleCallback; FormClosing sets it back to null.
            TellMeWhenProvider.getInstance().simpleCallback = this;
            theObservations = TellMeWhenProvider.getInstance().getObservations();

            if (theObservations != null)
            {
                foreach (Observation observation in theObservations)
                {
                    if (observation != null)
                    {
                        string s = observation.getObservedUser();
                        userIds.Add(s);
                        addRow(observation);
                    }
                }

                PerformLayout();

                if (userIds.Count() > 0)
                {
                    foreach (string userid in userIds.ToArray())
                    {
                        TellMeWhenProvider.getInstance().addTellMeWhenEventListener(this, userid, true);
                    }
                }
            }
            else
            {
                this.PerformLayout();
            }

            // The fetch is requested even when no observations exist yet.
            TellMeWhenProvider.getInstance().startGetObservations();
        }

        private void tmwDataGridView_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

            // Only clicks on the delete image column act; user-name clicks are ignored.
            if (e.ColumnIndex == COLUMN_DELETE)
            {
                if (isPridaLorAvailable())
                {
                    // The row's Tag holds the Observation set in addRow, which links the grid row
                    // back to the array entry.
                    Observation observation = tmwDataGridView.Rows[e.RowIndex].Tag as Observation;
                    removeRow(e.RowIndex);

                    int index = Array.IndexOf(theObservations, observation);
                    if (index >= 0)
                    {
                        // Nulling the entry keeps Delete All and later loops from handling this
                        // observation again.
                        theObservations[index] = null;
                    }

                    if (observation != null)
                    {
                        string[] observationIds = new string[] { observation.getId() };
                        TellMeWhenProvider.getInstance().deleteObservations(observationIds);
                    }
                }
                else
                {
                    log.debug("Deletion of an observation (row) disabled. PridaLor not available.");
                }

            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {

            TellMeWhenProvider.getInstance().removeTellMeWhenEventListener(this);
            Close();
        }

        private void buttonDeleteAll_Click(object sender, EventArgs e)
        {

            // Declared outside the loop so the catch block can log the user whose deletion failed.
            Observation observation = null;

            if (theObservations != null)
            {
                try
                {
                    // Arms the skip counter with the array length so the setObservations calls
                    // that follow the individual deletions are ignored until the last one.
                    m_iStartObservation = theObservations.Length;
                    for (int ii = 0; ii < theObservations.Length; ii++)
                    {
                        observation = theObservations[ii];
                        theObservations[ii] = null;

                        if (observation != null)
                        {
                            string[] observationIds = new string[] { observation.getId() };
                            // Each observation is deleted by its own call with a one-element id
                            // array.
                            TellMeWhenProvider.getInstance().deleteObservations(observationIds);
                        }

                    }
                }
                catch (Exception ex)
                {
                    log.debug("Exception, when deleting an observation for user: " + observation.getObservedUser() + " Exception: " + ex);
                }

            }
            // Runs whether or not the array existed or a deletion threw, so the grid ends up
            // empty.
            tmwDataGridView.Rows.Clear();
        }

        private void TellMeWhenOverviewForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Detaching both callback and listener keeps the provider from calling into this form
            // after it closes.
            TellMeWhenProvider.getInstance().simpleCallback = null;
            TellMeWhenProvider.getInstance().removeTellMeWhenEventListener(this); ;
        }


        /// <summary>
        /// Marshals to the UI thread like setObservations; an index at or beyond the row count is
        /// ignored instead of throwing.
        /// </summary>
        private void removeRow(int rowIndex)
        {

            if (this.InvokeRequired)
            {
                RemoveRow d = new RemoveRow(removeRow);
                this.Invoke(d, new object[] { rowIndex });
            }
            else
            {
                if (rowIndex >= tmwDataGridView.Rows.Count)
                {
                    return;
                }

                tmwDataGridView.Rows.RemoveAt(rowIndex);
            }
        }

        /// <summary>
        /// Builds one row per observation; cells are added in column order, user at COLUMN_USER and
        /// the delete image at COLUMN_DELETE, with the observation stored in Tag for the click
        /// handler.
        /// </summary>
        private void addRow(Observation observation)
        {
            DataGridViewRow row = new DataGridViewRow();

            DataGridViewTextBoxCell userCell = new DataGridViewTextBoxCell();
            userCell.Value = observation.getObservedUser();

            DataGridViewTextBoxCell notificationTypeCell = new DataGridViewTextBoxCell();
            // The notification type's enum name selects a resource string with key prefix
            // TMWOverviewForm_.
            notificationTypeCell.Value = AddinResources.ResourceManager.GetObject("TMWOverviewForm_" + observation.getNotificationType().ToString());

            DataGridViewTextBoxCell expiryDateCell = new DataGridViewTextBoxCell();
            expiryDateCell.Value = "";

            DataGridViewTextBoxCell commentCell = new DataGridViewTextBoxCell();
            commentCell.Value = observation.getExpiryDate();

            DataGridViewImageCell deleteCell = new DataGridViewImageCell(); ;

            deleteCell.Value = AddinResources.TMW_Delete;
            deleteCell.ToolTipText = AddinResources.TMWOverviewForm_Delete_Tooltip;

            DataGridViewTextBoxCell userIdCell = new DataGridViewTextBoxCell();
            userIdCell.Value = observation.getObservedUser();


            row.Cells.Add(userCell);
            row.Cells.Add(deleteCell);
            row.Tag = observation;
            tmwDataGridView.Rows.Add(row);
        }

        #region ITellMeWhenProviderListener


        /// <summary>
        /// Provider listener notifications leave the grid unchanged; the grid only changes through
        /// setObservations and the delete actions.
        /// </summary>
        public void onPresenceStateForUserChanged(string userId, UserPresenceState userPresenceState)
        {
        }

        public void onMediaStateForUserChanged(string userId, MediaState[] mediaStates)
        {
        }

        public void observationActivated(string observedUser, UserPresenceState userPresenceState, VoiceMediaState voiceMediaState, NotificationType notificationType, ICommunicationAddress communicationAddress)
        {
        }

        public void observationDeactivated(string observedUser)
        {
        }


        #endregion


        #region Window Form Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer layout: the column AddRange order fixes the COLUMN_USER and COLUMN_DELETE
        /// indices, and Load and FormClosing handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TellMeWhenOverviewForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.buttonClose = new System.Windows.Forms.Button();
            this.tmwDataGridView = new System.Windows.Forms.DataGridView();
            this.columnUserName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnActionDeleteTMW = new System.Windows.Forms.DataGridViewImageColumn();
            this.buttonDeleteAll = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.tmwDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // tmwDataGridView
            // 
            this.tmwDataGridView.AllowUserToAddRows = false;
            this.tmwDataGridView.AllowUserToDeleteRows = false;
            this.tmwDataGridView.AllowUserToResizeRows = false;
            resources.ApplyResources(this.tmwDataGridView, "tmwDataGridView");
            this.tmwDataGridView.BackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(246)))), ((int)(((byte)(248)))));
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(245)))), ((int)(((byte)(246)))), ((int)(((byte)(248)))));
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.tmwDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.tmwDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.tmwDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnUserName,
            this.columnActionDeleteTMW});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(255)))));
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.tmwDataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            this.tmwDataGridView.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.tmwDataGridView.MultiSelect = false;
            this.tmwDataGridView.Name = "tmwDataGridView";
            this.tmwDataGridView.RowHeadersVisible = false;
            this.tmwDataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.tmwDataGridView.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.tmwDataGridView_CellContentClick);
            // 
            // columnUserName
            // 
            this.columnUserName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.columnUserName, "columnUserName");
            this.columnUserName.Name = "columnUserName";
            this.columnUserName.ReadOnly = true;
            this.columnUserName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // columnActionDeleteTMW
            // 
            resources.ApplyResources(this.columnActionDeleteTMW, "columnActionDeleteTMW");
            this.columnActionDeleteTMW.Name = "columnActionDeleteTMW";
            this.columnActionDeleteTMW.ReadOnly = true;
            this.columnActionDeleteTMW.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // buttonDeleteAll
            // 
            resources.ApplyResources(this.buttonDeleteAll, "buttonDeleteAll");
            this.buttonDeleteAll.Name = "buttonDeleteAll";
            this.buttonDeleteAll.UseVisualStyleBackColor = true;
            this.buttonDeleteAll.Click += new System.EventHandler(this.buttonDeleteAll_Click);
            // 
            // TellMeWhenOverviewForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.SystemColors.Control;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.buttonDeleteAll);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.tmwDataGridView);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TellMeWhenOverviewForm";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TellMeWhenOverviewForm_FormClosing);
            this.Load += new System.EventHandler(this.TellMeWhenOverviewForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.tmwDataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
        /// <summary>
        /// Designer-created controls and component container, disposed through Dispose.
        /// </summary>
        private IContainer components;
        private Button buttonClose;
        private DataGridView tmwDataGridView;
        private Button buttonDeleteAll;
        private DataGridViewTextBoxColumn columnUserName;
        private DataGridViewImageColumn columnActionDeleteTMW;
    }
}
