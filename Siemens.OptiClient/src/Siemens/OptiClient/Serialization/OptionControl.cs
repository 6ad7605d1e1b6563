namespace Siemens.OptiClient.Serialization
{
  using System.Drawing;
  using System.Windows.Forms;

  /// <summary>
  /// An option page: the options dialog shows it on a tab titled with its Text and calls
  /// ApplyChanges when the user confirms, then writes the parameters it edits.
  /// </summary>
  public class OptionControl : UserControl
  {
    public OptionControl()
    {
      labelAttention = new System.Windows.Forms.Label();
      labelAttention.AutoSize = true;
      labelAttention.Visible = false;
      labelWarning = new System.Windows.Forms.Label();
      labelWarning.AutoSize = true;
      labelWarning.Visible = false;
      Controls.Add(labelAttention);
      Controls.Add(labelWarning);
    }

    /// <summary>
    /// Which users may change the page.
    /// </summary>
    public EnabledModes EnabledMode { get; set; }

    /// <summary>
    /// Whether the page belongs to the user's options or the administrator's.
    /// </summary>
    public OptionDialogMode DialogMode { get; set; }

    /// <summary>
    /// The options dialog was opened while the client runs (not at its first configuration).
    /// </summary>
    public event System.EventHandler RuntimeChanged;

    /// <summary>
    /// Whether the page is shown in the running client; a change is told by RuntimeChanged.
    /// </summary>
    public bool Runtime
    {
      get { return m_bRuntime; }
      set
      {
        if (m_bRuntime == value)
          return;
        m_bRuntime = value;
        if (RuntimeChanged != null)
          RuntimeChanged(this, System.EventArgs.Empty);
      }
    }

    private bool m_bRuntime;

    /// <summary>
    /// The help topic of the page.
    /// </summary>
    public int HelpContextId { get; set; }

    /// <summary>
    /// Takes the page's values into its parameters.
    /// </summary>
    public virtual void ApplyChanges()
    {
    }

    /// <summary>
    /// Checks the page's values before they are taken; what is wrong goes into the information.
    /// </summary>
    public virtual void ValidateChanges(ValidateInformation validateInformation)
    {
    }

    /// <summary>
    /// The parameters the page edits, written once the page's changes are applied; set by the
    /// host that created the page.
    /// </summary>
    internal Parameter Owner { get; set; }

    /// <summary>
    /// Shows a warning on the page (e.g. that the logon failed); its text is the label's.
    /// </summary>
    internal void ShowWarning(string sText)
    {
      labelWarning.Text = sText;
      labelWarning.Visible = true;
    }

    protected System.Windows.Forms.Label labelWarning;
    protected System.Windows.Forms.Label labelAttention;
  }
}
