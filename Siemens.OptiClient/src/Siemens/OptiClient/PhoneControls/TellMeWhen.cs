/*
 * Lists the notification types of the tell-me-when service for one contact, and on OK creates a
 * tell-me-when with the chosen type. The service is looked up once in the constructor. Without the
 * service the list stays empty. Without the service or the contact, OK creates nothing, though the
 * button's DialogResult still closes a modal dialog.
 */
namespace Siemens.OptiClient.PhoneControls
{
  using System;
  using System.Linq;
  using System.Windows.Forms;
  using Siemens.OptiClient.Base.Contacts;
  using Siemens.OptiClient.Plugins;

  /// <summary>
  /// Asks how the user wants to be told when the contact becomes available, and sets that
  /// tell-me-when with the tell-me-when service.
  /// </summary>
  public class TellMeWhen : Form
  {
    public TellMeWhen(Contact contact)
    {
      m_contact = contact;
      m_service = PluginManager.GetService(typeof(TellMeWhenService.TellMeWhenService)) as TellMeWhenService.TellMeWhenService;
      Text = contact != null ? contact.Text : string.Empty;
      StartPosition = FormStartPosition.CenterScreen;
      m_listNotification.Dock = DockStyle.Fill;
      m_listNotification.DropDownStyle = ComboBoxStyle.DropDownList;
      if (m_service != null)
        m_listNotification.Items.AddRange(m_service.GetNotificationTypes().Cast<object>().ToArray());
      // Index 0 makes the first notification type the default. An empty list leaves SelectedItem
      // null, which is passed on as a null NotificationType.
      if (m_listNotification.Items.Count > 0)
        m_listNotification.SelectedIndex = 0;
      Button buttonOk = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
      buttonOk.Click += ButtonOk_Click;
      Controls.Add(m_listNotification);
      Controls.Add(buttonOk);
      AcceptButton = buttonOk;
    }

    private void ButtonOk_Click(object sender, EventArgs e)
    {
      if (m_service == null || m_contact == null)
        return;
      // The trigger is the service's first trigger type, and its value is the first value for that
      // trigger. With no trigger the value is null and GetTriggerValues is not called.
      TellMeWhenService.TriggerType trigger = m_service.GetTriggerTypes().FirstOrDefault();
      m_service.CreateTellMeWhen(new TellMeWhenService.TellMeWhenInfo
      {
        ContactInfo = m_contact,
        TriggerType = trigger,
        TriggerValue = trigger == null ? null : m_service.GetTriggerValues(trigger).FirstOrDefault(),
        NotificationType = m_listNotification.SelectedItem as TellMeWhenService.TellMeWhenNotificationType
      });
    }

    private readonly Contact m_contact;
    private readonly TellMeWhenService.TellMeWhenService m_service;
    private readonly ComboBox m_listNotification = new ComboBox();
  }
}
