namespace Siemens.OptiClient.PhoneControls
{
  using System;
  using System.Windows.Forms;

  /// <summary>
  /// The search box of "search or dial": it searches the directory as the user types and tells
  /// the action the user chose.
  /// </summary>
  public class ContactSearchControl : UserControl
  {
    public event SearchEventHandler ClickEvent;

    public event EventHandler CloseEvent;

    public event ResizeEventHandler ContactSelectionChanged;

    public event ResizeEventHandler SearchPerformed;

    public event ResizeEventHandler SearchCleared;

    public ContactSearchControl()
    {
      m_textSearch.Dock = DockStyle.Top;
      m_textSearch.KeyDown += TextSearch_KeyDown;
      Controls.Add(m_textSearch);
    }

    /// <summary>
    /// The lowest screen row the control may reach; 0 for none.
    /// </summary>
    public int fixBottomPos { get; set; }

    public string SelectionName { get; private set; }

    public SelectionType Selection { get; private set; }

    public void ActivateSearchOrDial()
    {
      m_textSearch.Focus();
    }

    public void HideLogo()
    {
    }

    public void InitializeContactListSelection(SelectionType eSelection, string sName)
    {
      Selection = eSelection;
      SelectionName = sName;
    }

    public int getInitialHeight()
    {
      return m_textSearch.Height + Padding.Vertical;
    }

    public void SetSearch(string sSearch)
    {
      m_textSearch.Text = sSearch;
      if (SearchPerformed != null)
        SearchPerformed(new ResizeEventArgs(string.IsNullOrEmpty(sSearch) ? ResizeType.LesserHeight : ResizeType.GreaterHeight));
    }

    public void SearchCleanResult()
    {
      m_textSearch.Text = string.Empty;
      if (SearchCleared != null)
        SearchCleared(new ResizeEventArgs(ResizeType.LesserHeight));
    }

    /// <summary>
    /// Enter dials what was typed; Escape closes the search.
    /// </summary>
    private void TextSearch_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.Enter && ClickEvent != null && m_textSearch.Text.Trim().Length > 0)
        ClickEvent(new SearchEventArgs(SearchAction.Dial, m_textSearch.Text.Trim(), null, null));
      else if (e.KeyCode == Keys.Escape && CloseEvent != null)
        CloseEvent(this, EventArgs.Empty);
    }

    private readonly TextBox m_textSearch = new TextBox();
  }
}
