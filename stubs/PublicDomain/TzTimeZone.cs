// Stand-in for the PublicDomain library's TzTimeZone (tz database time zones; not served here), over the machine's TimeZoneInfo.
namespace PublicDomain
{
  using System;

  public class TzTimeZone
  {
    private TzTimeZone(TimeZoneInfo zone)
    {
      m_zone = zone;
    }

    public static TzTimeZone CurrentTimeZone
    {
      get { return new TzTimeZone(TimeZoneInfo.Local); }
    }

    public string StandardName
    {
      get { return m_zone.Id; }
    }

    public TzDateTime Now
    {
      get { return new TzDateTime(TimeZoneInfo.ConvertTime(DateTime.UtcNow, m_zone)); }
    }

    /// <summary>
    /// The zone by its tz name (e.g. "Europe/Berlin"); null when the machine does not know it.
    /// </summary>
    public static TzTimeZone GetTimeZone(string sName)
    {
      try
      {
        return new TzTimeZone(TimeZoneInfo.FindSystemTimeZoneById(sName));
      }
      catch (Exception)
      {
        return null;
      }
    }

    public TimeSpan GetUtcOffset(DateTime time)
    {
      return m_zone.GetUtcOffset(time);
    }

    private readonly TimeZoneInfo m_zone;
  }

  public class TzDateTime
  {
    public TzDateTime(DateTime local)
    {
      DateTimeLocal = local;
    }

    public DateTime DateTimeLocal { get; private set; }
  }
}
