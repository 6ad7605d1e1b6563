/*
 * Reads a DataRow column through Get, which gives null for a null row, an unknown column or a
 * database null; each ToX method then returns the caller's default for null.
 */
namespace Siemens.Data
{
  using System;
  using System.Data;

  /// <summary>
  /// Reads a column of a row as a value of a type; a missing, empty or unfit value gives the
  /// default.
  /// </summary>
  public static class Convert
  {
    public static string ToString(DataRow row, string sColumn, string sDefault)
    {
      object value = Get(row, sColumn);
      return value != null ? value.ToString() : sDefault;
    }

    public static DateTime ToDateTime(DataRow row, string sColumn, DateTime dtDefault)
    {
      object value = Get(row, sColumn);
      // Only a value already boxed as DateTime passes; a date held as text gives the default.
      return value is DateTime ? (DateTime)value : dtDefault;
    }

    public static bool ToBoolean(DataRow row, string sColumn, bool bDefault)
    {
      object value = Get(row, sColumn);
      return value is bool ? (bool)value : bDefault;
    }

    public static int ToInt32(DataRow row, string sColumn, int iDefault)
    {
      object value = Get(row, sColumn);
      try
      {
        // System.Convert parses text too: "42" gives 42, while "abc" throws and the catch returns
        // the default.
        return value != null ? System.Convert.ToInt32(value) : iDefault;
      }
      catch (Exception)
      {
        return iDefault;
      }
    }

    private static object Get(DataRow row, string sColumn)
    {
      if (row == null || !row.Table.Columns.Contains(sColumn) || row.IsNull(sColumn))
        return null;
      return row[sColumn];
    }
  }
}
