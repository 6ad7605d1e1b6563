/*
 * Holds one call journal entry whose values are fixed at construction, except through subclasses'
 * protected setters and the public Contact. Changes the user asks for to the viewed flag, the note
 * or the local id go through abstract request methods that each provider implements.
 */
namespace Siemens.OptiClient.JournalService
{
  using System;
  using Siemens.OptiClient.Base;
  using Siemens.OptiClient.Base.Contacts;

  /// <summary>
  /// An entry of the call journal: when, which way, how long, with whom, and the user's note and
  /// whether the user saw it. The Set*Request methods change it as the provider allows.
  /// </summary>
  public abstract class JournalItem
  {
    /// <summary>
    /// Stores each argument as given without checks; contact is optional and stays null when
    /// omitted.
    /// </summary>
    protected JournalItem(DateTime start, string sDirection, int iDurationAlerting, int iDurationConnected, string sFormat, string sInternationalId, string sLocalId, string sText, string sNote, bool bViewed, string sLineId, string sLineText, CommAddr commaddr, Contact contact = null)
    {
      Start = start;
      Direction = sDirection;
      DurationAlerting = iDurationAlerting;
      DurationConnected = iDurationConnected;
      Format = sFormat;
      InternationalId = sInternationalId;
      LocalId = sLocalId;
      Text = sText;
      Note = sNote;
      Viewed = bViewed;
      LineId = sLineId;
      LineText = sLineText;
      CommAddr = commaddr;
      Contact = contact;
    }

    public DateTime Start { get; protected set; }

    public string Direction { get; protected set; }

    public int DurationAlerting { get; protected set; }

    public int DurationConnected { get; protected set; }

    public string Format { get; protected set; }

    public string InternationalId { get; protected set; }

    public string LocalId { get; protected set; }

    public string Text { get; protected set; }

    public string Note { get; protected set; }

    public bool Viewed { get; protected set; }

    public string LineId { get; protected set; }

    public string LineText { get; protected set; }

    public CommAddr CommAddr { get; protected set; }

    /// <summary>
    /// Publicly settable, so a contact matched after the entry was built can still be attached.
    /// </summary>
    public Contact Contact { get; set; }

    /// <summary>
    /// Abstract, so whether Viewed actually changes and what the returned flag reports rest with
    /// the provider.
    /// </summary>
    public abstract bool SetViewedRequest(bool bViewed);

    public abstract bool SetNoteRequest(string sNote);

    public abstract bool SetLocalIdRequest(string sLocalId);
  }
}
