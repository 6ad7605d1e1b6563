/*
 * Diagnostics window that lists the event broker's registered subscriptions, one row per distinct
 * filter entry. The constructor builds the controls and then calls the Refresh handler directly,
 * so the list is already filled when the dialog opens; the button repeats the same rebuild.
 */
#region using

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

#endregion

namespace Siemens.OptiClient.SharedServices
{
	/// <summary>
	/// DiagnosticsDialog for EventHandler
	/// </summary>
	internal class DiagnosticsDialog : System.Windows.Forms.Form
	{
        private EventBrokerService m_serviceEentBroker = null;

    	private System.Windows.Forms.TabControl tabcontrolMain;
		private System.Windows.Forms.TabPage tabpageEvents;
		private System.Windows.Forms.ListView listviewEvents;
		private System.Windows.Forms.TabPage tabpageContacts;
		private System.Windows.Forms.ListView listView2;
		private System.Windows.Forms.ColumnHeader columnheaderClass;
		private System.Windows.Forms.ColumnHeader columnheaderFilter;
		private System.Windows.Forms.ColumnHeader columnheaderResult;
		private System.Windows.Forms.ColumnHeader columnheaderEventhandlerCount;
		private System.Windows.Forms.ColumnHeader columnheaderEventHandlerInfo;
        private Button buttonRefresh;

        public DiagnosticsDialog(EventBrokerService serviceEentBroker)
		{
            m_serviceEentBroker = serviceEentBroker;

            InitializeComponent();

            // Called with a null sender; the handler ignores its arguments.
            buttonRefresh_Click(null, EventArgs.Empty);
		}

		#region InitializeComponent

		private void InitializeComponent()
		{
			this.tabcontrolMain = new System.Windows.Forms.TabControl();
			this.tabpageEvents = new System.Windows.Forms.TabPage();
            this.listviewEvents = new System.Windows.Forms.ListView();
            this.columnheaderClass = new System.Windows.Forms.ColumnHeader();
            this.columnheaderFilter = new System.Windows.Forms.ColumnHeader();
            this.columnheaderResult = new System.Windows.Forms.ColumnHeader();
            this.columnheaderEventhandlerCount = new System.Windows.Forms.ColumnHeader();
            this.columnheaderEventHandlerInfo = new System.Windows.Forms.ColumnHeader();
            this.tabpageContacts = new System.Windows.Forms.TabPage();
            this.listView2 = new System.Windows.Forms.ListView();
            this.buttonRefresh = new System.Windows.Forms.Button();
            this.tabcontrolMain.SuspendLayout();
            this.tabpageEvents.SuspendLayout();
            this.tabpageContacts.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabcontrolMain
            // 
            this.tabcontrolMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabcontrolMain.Controls.Add(this.tabpageEvents);
            this.tabcontrolMain.Controls.Add(this.tabpageContacts);
            this.tabcontrolMain.Location = new System.Drawing.Point(0, 30);
            this.tabcontrolMain.Name = "tabcontrolMain";
            this.tabcontrolMain.SelectedIndex = 0;
            this.tabcontrolMain.Size = new System.Drawing.Size(605, 402);
            this.tabcontrolMain.TabIndex = 0;
            // 
            // tabpageEvents
            // 
            this.tabpageEvents.Controls.Add(this.listviewEvents);
            this.tabpageEvents.Location = new System.Drawing.Point(4, 22);
            this.tabpageEvents.Name = "tabpageEvents";
            this.tabpageEvents.Padding = new System.Windows.Forms.Padding(3);
            this.tabpageEvents.Size = new System.Drawing.Size(597, 376);
            this.tabpageEvents.TabIndex = 0;
            this.tabpageEvents.Text = "Events";
            this.tabpageEvents.UseVisualStyleBackColor = true;
            // 
            // listviewEvents
            // 
            this.listviewEvents.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnheaderClass,
            this.columnheaderFilter,
            this.columnheaderResult,
            this.columnheaderEventhandlerCount,
            this.columnheaderEventHandlerInfo});
            this.listviewEvents.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listviewEvents.Location = new System.Drawing.Point(3, 3);
            this.listviewEvents.Name = "listviewEvents";
            this.listviewEvents.Size = new System.Drawing.Size(591, 370);
            this.listviewEvents.TabIndex = 0;
            this.listviewEvents.UseCompatibleStateImageBehavior = false;
            this.listviewEvents.View = System.Windows.Forms.View.Details;
            // 
            // columnheaderClass
            // 
            this.columnheaderClass.Text = "Class";
            this.columnheaderClass.Width = 240;
            // 
            // columnheaderFilter
            // 
            this.columnheaderFilter.Text = "Filter";
            this.columnheaderFilter.Width = 240;
            // 
            // columnheaderResult
            // 
            this.columnheaderResult.Text = "Result";
            // 
            // columnheaderEventhandlerCount
            // 
            this.columnheaderEventhandlerCount.Text = "#";
            this.columnheaderEventhandlerCount.Width = 30;
            // 
            // columnheaderEventHandlerInfo
            // 
            this.columnheaderEventHandlerInfo.Text = "Invoked Methods";
            this.columnheaderEventHandlerInfo.Width = 6000;
            // 
            // tabpageContacts
            // 
            this.tabpageContacts.Controls.Add(this.listView2);
            this.tabpageContacts.Location = new System.Drawing.Point(4, 22);
            this.tabpageContacts.Name = "tabpageContacts";
            this.tabpageContacts.Padding = new System.Windows.Forms.Padding(3);
            this.tabpageContacts.Size = new System.Drawing.Size(597, 376);
            this.tabpageContacts.TabIndex = 1;
            this.tabpageContacts.Text = "Contacts";
            this.tabpageContacts.UseVisualStyleBackColor = true;
            // 
            // listView2
            // 
            this.listView2.Location = new System.Drawing.Point(3, 3);
            this.listView2.Name = "listView2";
            this.listView2.Size = new System.Drawing.Size(137, 370);
            this.listView2.TabIndex = 0;
            this.listView2.UseCompatibleStateImageBehavior = false;
            // 
            // buttonRefresh
            // 
            this.buttonRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonRefresh.Location = new System.Drawing.Point(505, 12);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new System.Drawing.Size(96, 27);
            this.buttonRefresh.TabIndex = 1;
            this.buttonRefresh.Text = "Refresh";
            this.buttonRefresh.UseVisualStyleBackColor = true;
            this.buttonRefresh.Click += new System.EventHandler(this.buttonRefresh_Click);
            // 
            // DiagnosticsDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(607, 433);
            this.Controls.Add(this.buttonRefresh);
            this.Controls.Add(this.tabcontrolMain);
            this.Name = "DiagnosticsDialog";
            this.Text = "SharedServices Diagnostics";
            this.tabcontrolMain.ResumeLayout(false);
            this.tabpageEvents.ResumeLayout(false);
            this.tabpageContacts.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            // The list is rebuilt from scratch on every refresh.
            listviewEvents.Items.Clear();
            foreach (EventBrokerService.SubscriptionInfo subscriptionInfo in m_serviceEentBroker.RegisteredSubscriptions)
            {
                // Splits the comma-separated filter and collapses repeats: the first occurrence
                // stores the method as its own value, and each repeat appends '+'. Example:
                // 'B,A,B' yields rows 'A' and 'B+', in sorted key order.
                SortedDictionary<string, string> distinctMethodList = new SortedDictionary<string, string>();
                string[] methods = subscriptionInfo.Filter.Split(new char[] { ',' });
                foreach (string method in methods)
                {
                    if (distinctMethodList.ContainsKey(method))
                    {
                        distinctMethodList[method] += "+";
                    }
                    else
                    {
                        distinctMethodList.Add(method, method);
                    }
                }
                
                foreach (string filter in distinctMethodList.Values)
                {
                    // Each row repeats the subscription's event class, its result, its target
                    // method count and its target methods joined by three spaces.
                    ListViewItem listViewItem = listviewEvents.Items.Add(subscriptionInfo.EventClass);
                    listViewItem.SubItems.Add(filter);
                    listViewItem.SubItems.Add(subscriptionInfo.Result);
                    listViewItem.SubItems.Add(subscriptionInfo.TargetMethods.Length.ToString());
                    listViewItem.SubItems.Add(string.Join("   ", subscriptionInfo.TargetMethods));
                }
            }
        }


	}
}
