/*
 * Represents one voice journal entry that carries a record id and can mirror its state into a
 * DataRow. Items made with the shorter constructor have no row. Until SetDataRow attaches one, the
 * Set...Request methods change only the item itself. SetDataRow then copies the current values
 * into every column. So values set earlier still reach the row, and later setter calls keep the
 * row's matching column in step.
 */
using Siemens.OptiClient.Base;
using Siemens.OptiClient.JournalService;
using System;
using System.Data;

namespace Siemens.OptiClient.SharedServices.JournalService
{
	public class JournalItem : Siemens.OptiClient.JournalService.JournalItem
	{
		/// <summary>
		/// Null until the DataRow constructor or SetDataRow supplies a row; while null, the setters
		/// update only the base item.
		/// </summary>
		private DataRow m_datarow;

		private string m_sRecordId = "";

		internal string RecordId => m_sRecordId;

		internal DataRow DataRow => m_datarow;

        /// <summary>
        /// Creates an item with no row attached; the last base argument is passed as null.
        /// </summary>
        public JournalItem(string sRecordId, DateTime datetimeStart, string sDirection, int iDurationAlerting, int iDurationConnected, string sFormat, string sInternationalId, string sLocalId, string sName, string sNote, bool bViewed, string sLineId, string sLineText, CommAddr commaddr) : base(datetimeStart, sDirection, iDurationAlerting, iDurationConnected, sFormat, sInternationalId, sLocalId, sName, sNote, bViewed, sLineId, sLineText, commaddr, null)
        {
            m_sRecordId = sRecordId;
        }

        public JournalItem(DataRow datarow, string sRecordId, DateTime datetimeStart, string sDirection, int iDurationAlerting, int iDurationConnected, string sFormat, string sInternationalId, string sLocalId, string sName, string sNote, bool bViewed, string sLineId, string sLineText, CommAddr commaddr) : base(datetimeStart, sDirection, iDurationAlerting, iDurationConnected, sFormat, sInternationalId, sLocalId, sName, sNote, bViewed, sLineId, sLineText, commaddr, null)
        {
            m_datarow = datarow;
            m_sRecordId = sRecordId;
        }

        internal void SetCommAddr(CommAddr commaddr)
		{
			base.CommAddr = commaddr;
		}

		/// <summary>
		/// Returns true whether or not a row is attached; the "Viewed" column receives the value
		/// read back from the base property.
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
				// The local id lives in the "Id" column, the same column SetDataRow fills from
				// LocalId or CommAddr.LocalId.
				m_datarow["Id"] = base.LocalId;
			}
			return true;
		}

		internal bool SetDataRow(DataRow datarow)
		{
			try
			{
				// The row is stored before any column is written, so it stays attached even if a
				// later column assignment throws.
				m_datarow = datarow;
				m_datarow["RecordId"] = m_sRecordId;
				m_datarow["MediaType"] = MediaTypes.VOICE;
				m_datarow["Dat"] = base.Start;
				m_datarow["Direction"] = base.Direction;
				m_datarow["TimeAlerting"] = base.DurationAlerting;
				m_datarow["TimeConnected"] = base.DurationConnected;
				// With a CommAddr set, its values win, e.g. "InternationalId" gets
				// CommAddr.Address instead of the item's own InternationalId.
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
				// The line columns are written empty whatever LineId and LineText hold.
				m_datarow["LineId"] = "";
				m_datarow["LineTxt"] = "";
				m_datarow["Note"] = base.Note;
				m_datarow["Viewed"] = base.Viewed;
				return true;
			}
			catch (Exception e)
			{
                // Exceptions go to the diagnostics failure handler and are reported as false
                // instead of propagating.
                Siemens.Diagnostics.Failure.DoException(e);
				return false;
			}
		}
	}
}
