/*
 * A conference participant described only by a name, a number and an e-mail address. These are set
 * at construction and later through protected setters that raise the matching event only on a real
 * change. Changes and dial-in are requested through abstract methods left to subclasses.
 */
namespace Siemens.OptiClient.ConferenceService
{
  using System;
  using Siemens.Runtime;

  /// <summary>
  /// A participant known only by a name, a number and an e-mail address.
  /// </summary>
  public abstract class ExternalMember : MemberNew
  {
    protected ExternalMember(Conference conference, string sText, string sTel, string sEmail)
      : base(conference)
    {
      // The constructor writes the fields directly, so the initial values raise no change event.
      m_sText = sText;
      m_sTel = sTel;
      m_sEmail = sEmail;
    }

    public event EventHandler TextChanged;
    public event EventHandler TelChanged;
    public event EventHandler EmailChanged;

    public string Text
    {
      get { return m_sText; }
      protected set { Change(ref m_sText, value, TextChanged); }
    }

    public string Tel
    {
      get { return m_sTel; }
      protected set { Change(ref m_sTel, value, TelChanged); }
    }

    public string Email
    {
      get { return m_sEmail; }
      protected set { Change(ref m_sEmail, value, EmailChanged); }
    }

    public abstract ResultArgs ChangeToRequest(string sText, string sTel, string sEmail);

    public abstract ResultArgs ChangeDialInRequest(bool bDialIn);

    private void Change(ref string sField, string sValue, EventHandler changed)
    {
      // String equality compares values, so setting the same text again, or null over null, raises
      // nothing.
      if (sField == sValue)
        return;
      sField = sValue;
      if (changed != null)
        changed(this, EventArgs.Empty);
    }

    private string m_sText;
    private string m_sTel;
    private string m_sEmail;
  }
}
