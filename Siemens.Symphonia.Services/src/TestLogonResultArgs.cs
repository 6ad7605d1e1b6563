/*
 * Carries the result of a logon test. On failure the base class holds the details; on success this
 * class holds an authentication statement, a user id and a login type. The parsing constructor
 * takes the user id out of a Base64 payload inside the statement and requires a version field of
 * 10. Any parse or version failure is recorded through ChangeTo and then rethrown. The ChangeTo
 * overloads hide the base ones with new, so they apply only when called through this type.
 */
using System;

namespace Siemens.Symphonia.Services
{
  public class TestLogonResultArgs : ServiceResultArgs
  {
    #region Member

    private bool m_bPaasphraseLoginServiceUsed;
    private string m_sAuthenticationStatement = "";
    private string m_sSymUserId = "";
    private string m_sLoginType = "";
    #endregion

    #region Konstruktor
		public TestLogonResultArgs(bool bSuccessful) : base(bSuccessful)
    { // als Fehler
    }

		public TestLogonResultArgs(Exception exception)
			: base(exception)
    { // als Fehler
    }

		public TestLogonResultArgs(Exception exception, string sProblemText)
			: base(exception, sProblemText)
    { // als Fehler
    }

		public TestLogonResultArgs(string sProblemText)
			: base(sProblemText)
    { // als Fehler
    }

		public TestLogonResultArgs(string sProblemText, string sSolutionText)
			: base(sProblemText, sSolutionText)
    { // als Fehler
    }
    
		public TestLogonResultArgs(Exception exception, string sProblemText, string sSolutionText)
			: base(exception, sProblemText, sSolutionText)
    { // als Fehler
    }

		/// <summary>
		/// Takes the user id as given, with no parsing and no version check.
		/// </summary>
		public TestLogonResultArgs(string sAuthenticationStatement, string sSymUserId, string LoginType, bool bPaasphraseLoginServiceUsed) 
			: base(true)
    {
      m_sAuthenticationStatement = sAuthenticationStatement;
      m_sSymUserId = sSymUserId;
      m_sLoginType = LoginType;
	  m_bPaasphraseLoginServiceUsed = bPaasphraseLoginServiceUsed;
    }

    /// <summary>
    /// Skips the first 8 characters and Base64-decodes the rest. Bytes 0-3 give the version and
    /// bytes 4-7 a length L, both big-endian on a little-endian host because of the reversal. nLen
    /// is L + 12; the four bytes before offset nLen give the name length N, and the N UTF-8 bytes
    /// from nLen become the user id. Example: L = 5 gives nLen = 17, N comes from bytes 13-16, and
    /// the name starts at byte 17.
    /// </summary>
    public TestLogonResultArgs(string sAuthenticationStatement, string LoginType, bool bPaasphraseLoginServiceUsed)
            : base(true)
    {
      try
      {
        byte[] ByteArray = Convert.FromBase64String(sAuthenticationStatement.Substring(8, sAuthenticationStatement.Length - 8));
        Array.Reverse(ByteArray);
        uint nSymphoniaVersion = BitConverter.ToUInt32(ByteArray, ByteArray.Length - 4);
        uint nLen = BitConverter.ToUInt32(ByteArray, ByteArray.Length - 8) + 12;
        uint nDisplayNameLen = BitConverter.ToUInt32(ByteArray, ByteArray.Length - (int)nLen);
        // Restores the original byte order, so the name is read forward from offset nLen.
        Array.Reverse(ByteArray);
        string sUserPrincipalName = System.Text.Encoding.UTF8.GetString(ByteArray, (int)nLen, (int)(nDisplayNameLen));

        // older Servertypes do not give back a correct version id (mostly this is only the case when
        // we are trying to connect with version 6) Now we check the login status response -  and then we will 
        // get the right error message
		if (nSymphoniaVersion != 0x0A)
        {
          // this is a valid error, but we need a server error, since this is a server problem!
		  throw new Exception("Invalid Symphonia Version (Version is " + nSymphoniaVersion + ", should be 10)");
        }

        // The fields are set only after the version check passes; otherwise they keep their
        // empty-string defaults.
        m_sAuthenticationStatement = sAuthenticationStatement;
        m_sSymUserId = sUserPrincipalName;
        m_sLoginType = LoginType;
		m_bPaasphraseLoginServiceUsed = bPaasphraseLoginServiceUsed;
      }
      catch (Exception ex)
      {
        // A null statement, fewer than 8 characters, bad Base64 or too short a payload all land
        // here. Each is recorded on this object and then propagated.
        ChangeTo(ex);
        throw ex;
      }
    }
    #endregion

    #region Methoden
    public new void ChangeTo(Exception exception)
    {
      ChangeTo(exception, null, null);
    }

    public new void ChangeTo(string sProblemText, string sSolutionText)
    {
      base.ChangeTo(sProblemText, sSolutionText);
    }

    public new void ChangeTo(Exception exception, string sProblemText, string sSolutionText)
    {
      base.ChangeTo(exception, sProblemText, sSolutionText);
    }

    /// <summary>
    /// Does nothing if the requested state already matches Successful. A change to false supplies
    /// the generic problem text "unknown problem".
    /// </summary>
    public new void ChangeTo(bool bSuccessful)
    {
      if (bSuccessful != Successful)
      {
        if (bSuccessful)
        {
          base.ChangeTo(null, null, null);
        }
        else
        {
          base.ChangeTo(null, "unknown problem", "");
        }
      }
    }
    #endregion

    #region Properties
    public string AutenticationStatement
    {
      get
      {
        return m_sAuthenticationStatement;
      }
    }

    public string SymUserId
    {
      get
      {
        return m_sSymUserId;
      }
    }

    public string LoginType
    {
      get
      {
        return m_sLoginType;
      }
    }
    #endregion

    #region Übergeordnete Methoden überschrieben
    public override string ToString()
    {
      if (Successful)
      {
        return "SymUserId = " + m_sSymUserId + ", LoginType = " + m_sLoginType + ", AuthStatement = " + m_sAuthenticationStatement;
      }
      else
      {
        return base.ToString();
      }
    }
    #endregion

  }
}
