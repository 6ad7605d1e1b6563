namespace Siemens.OptiClient.Data
{
  using System;
  using System.Data;

  /// <summary>
  /// The client's local tables (e.g. the call journal "UserCall"), kept in memory while it runs;
  /// a service declares the tables and columns it needs before it reads them.
  /// </summary>
  public class Database
  {
    /// <summary>
    /// Makes sure the table is there; false when it cannot be.
    /// </summary>
    public bool NeedTable(string sTable)
    {
      lock (m_dataset)
      {
        if (!m_dataset.Tables.Contains(sTable))
          m_dataset.Tables.Add(sTable);
        return true;
      }
    }

    /// <summary>
    /// Makes sure the table has the column of the type; false when it has it with another type.
    /// </summary>
    public bool NeedColumn(string sTable, string sColumn, Type type)
    {
      lock (m_dataset)
      {
        if (!NeedTable(sTable))
          return false;
        DataTable table = m_dataset.Tables[sTable];
        if (!table.Columns.Contains(sColumn))
          table.Columns.Add(sColumn, type);
        return table.Columns[sColumn].DataType == type;
      }
    }

    /// <summary>
    /// The table; null when nobody declared it.
    /// </summary>
    public DataTable GetTable(string sTable)
    {
      lock (m_dataset)
        return m_dataset.Tables.Contains(sTable) ? m_dataset.Tables[sTable] : null;
    }

    private readonly DataSet m_dataset = new DataSet("OptiClient");
  }
}
