namespace Elmerio.OptiClient.ServletServices.JournalService
{
	using System;
	using System.Data;
	using Siemens.Runtime;
	using Siemens.OptiClient.Base;
	using Siemens.Diagnostics;

using UserProfiles = Siemens.OptiClient.Base.UserProfiles;


	/// <summary>
	/// This class represents an entry of the journal. Every action of the user is collected by the
	/// phonesystem (PridaLor) and is transfered to PridaLor Phone.
	/// </summary>
	public class JournalItem: Siemens.OptiClient.JournalService.JournalItem
	{
		/// <summary>
		/// Null while the item is not bound to a table row. The setters then update only the base
		/// properties.
		/// </summary>
		private DataRow m_datarow = null;
	  private string m_sRecordId = "";


	  /// <summary>
	  /// Creates an new instance of the class <see cref="JournalItem"/>.
	  /// </summary>
	  /// <param name="sRecordId">Unique identifier of the data record represents the journal item.</param>
	  /// <param name="datetimeStart">Starting date of an call.</param>
	  /// <param name="sDirection">Call direction (i.e. incoming or outgoing call).</param>
	  /// <param name="iDurationAlerting">Duration of the alerting phase in seconds.</param>
	  /// <param name="iDurationConnected">Duration of the connected phase in seconds.</param>
	  /// <param name="sFormat">Format of the address (i.e. URI scheme).</param>
	  /// <param name="sInternationalId">International identifier (i.e. number in international format).</param>
	  /// <param name="sLocalId">Local identifier (i.e. number in local format).</param>
	  /// <param name="sName">Name.</param>
	  /// <param name="sNote">Note attached to the journal item.</param>
	  /// <param name="bViewed">Indicates if the journal item is already viewed.</param>
	  /// <param name="sLineId">Unique identifier of the line.</param>
	  /// <param name="sLineText">Display name of the line.</param>
	  /// <param name="commaddr">Communication address of the journal item.</param>
	  public JournalItem(string sRecordId, DateTime datetimeStart, string sDirection, int iDurationAlerting, int iDurationConnected, string sFormat, string sInternationalId, string sLocalId, string sName, string sNote, bool bViewed, string sLineId, string sLineText, Siemens.OptiClient.Base.CommAddr commaddr): base(datetimeStart, sDirection, iDurationAlerting, iDurationConnected, sFormat, sInternationalId, sLocalId, sName, sNote, bViewed, sLineId, sLineText, commaddr)
	  {
	    m_sRecordId = sRecordId;
	  }

	  /// <summary>
	  /// Creates an new instance of the class <see cref="JournalItem"/>.
	  /// </summary>
	  /// <param name="datarow">DataRow of underlying DataTable.</param>
	  /// <param name="sRecordId">Unique identifier of the data record represents the journal item.</param>
	  /// <param name="datetimeStart">Starting date of an call.</param>
	  /// <param name="sDirection">Call direction (i.e. incoming or outgoing call).</param>
	  /// <param name="iDurationAlerting">Duration of the alerting phase in seconds.</param>
	  /// <param name="iDurationConnected">Duration of the connected phase in seconds.</param>
	  /// <param name="sFormat">Format of the address (i.e. URI scheme).</param>
	  /// <param name="sInternationalId">International identifier (i.e. number in international format).</param>
	  /// <param name="sLocalId">Local identifier (i.e. number in local format).</param>
	  /// <param name="sName">Name.</param>
	  /// <param name="sNote">Note attached to the journal item.</param>
	  /// <param name="bViewed">Indicates if the journal item is already viewed.</param>
	  /// <param name="sLineId">Unique identifier of the line.</param>
	  /// <param name="sLineText">Display name of the line.</param>
	  /// <param name="commaddr">Communication address of the journal item.</param>
		public JournalItem(DataRow datarow, string sRecordId, DateTime datetimeStart, string sDirection, int iDurationAlerting, int iDurationConnected, string sFormat, string sInternationalId, string sLocalId, string sName, string sNote, bool bViewed, string sLineId, string sLineText, Siemens.OptiClient.Base.CommAddr commaddr): base(datetimeStart, sDirection, iDurationAlerting, iDurationConnected, sFormat, sInternationalId, sLocalId, sName, sNote, bViewed, sLineId, sLineText, commaddr)
	  {
      m_datarow = datarow;
      m_sRecordId = sRecordId;
    }

    internal string RecordId
    {
      get
      {
        return m_sRecordId;
      }
    }

    internal DataRow DataRow
    {
      get
      {
        return m_datarow;
      }
    }
    /// <summary>
    /// Sets the communication address of the journal item.
    /// </summary>
    /// <param name="commaddr">Communication address of the journal item.</param>
    internal void SetCommAddr(Siemens.OptiClient.Base.CommAddr commaddr)
    {
      base.CommAddr = commaddr;
    }

    /// <summary>
    /// Each setter updates the base value first, then mirrors it into the bound row if there is
    /// one. They always return true.
    /// </summary>
    public override bool SetViewedRequest(bool bViewed)
    {
      base.Viewed = bViewed;

      if (m_datarow != null)
      {
        m_datarow["Viewed"] = base.Viewed;
      }

      return true;
    }

    public override bool SetNoteRequest(string sNote)
    {
      base.Note = sNote;

      if (m_datarow != null)
      {
        m_datarow["Note"] = base.Note;
      }

      return true;
    }

    public override bool SetLocalIdRequest(string sLocalId)
    {
      base.LocalId = sLocalId;

      if (m_datarow != null)
      {
        // The local id is kept in the "Id" column, the same column SetDataRow fills from LocalId
        // or CommAddr.LocalId.
        m_datarow["Id"] = base.LocalId;
      }

      return true;
    }

	  /// <summary>
	  /// Binds the item to the row and writes every column. A missing column or a type mismatch
	  /// throws, which is reported and yields false. The row is assigned before the writes, so on
	  /// failure the item stays bound to a partly filled row.
	  /// </summary>
	  internal bool SetDataRow(DataRow datarow)
	  {
      try
	    {
	      m_datarow = datarow;

        m_datarow["RecordId"] = m_sRecordId;
        // Items from this class are always stored as speech.
        m_datarow["MediaType"] = MediaTypes.Speech;
        m_datarow["Dat"] = base.Start;
        m_datarow["Direction"] = base.Direction;
        m_datarow["TimeAlerting"] = base.DurationAlerting;
        m_datarow["TimeConnected"] = base.DurationConnected;

        // When a communication address is set, its values replace the item's own format, ids and
        // text. Its Address goes into the InternationalId column.
        if (base.CommAddr == null)
        {
          m_datarow["Format"] = base.Format;
          m_datarow["Id"] = base.LocalId;
          m_datarow["InternationalId"] = base.InternationalId;
          m_datarow["Txt"] = base.Text;
        }
        else
        {
          m_datarow["Format"] = base.CommAddr.Format;
          m_datarow["Id"] = base.CommAddr.LocalId;
          m_datarow["InternationalId"] = base.CommAddr.Address;
          m_datarow["Txt"] = base.CommAddr.Text;
        }

        // Line columns are always written empty, whatever line id and text the item was built
        // with.
        m_datarow["LineId"] = "";
        m_datarow["LineTxt"] = "";
        m_datarow["Note"] = base.Note;
        m_datarow["Viewed"] = base.Viewed;
      }
      catch (Exception e)
      {
        Siemens.Diagnostics.Failure.DoException(e);
        return false;
      }
      return true;
	  }
	}
}
