// Stand-in for System.TimeOnly of Portable.System.DateTimeOnly: the members Ical.Net 5.2.4 calls.
namespace System
{
    public readonly struct TimeOnly : IEquatable<TimeOnly>
    {
        private readonly TimeSpan _time;

        public TimeOnly(int hour, int minute, int second)
        {
            // Out-of-range parts are not rejected here, so 25 hours rolls into a day;
            // System.TimeOnly throws ArgumentOutOfRangeException.
            _time = new TimeSpan(hour, minute, second);
        }

        public static TimeOnly MinValue { get { return default(TimeOnly); } }

        public int Hour { get { return _time.Hours; } }
        public int Minute { get { return _time.Minutes; } }
        public int Second { get { return _time.Seconds; } }

        public static TimeOnly FromDateTime(DateTime dateTime)
        {
            return new TimeOnly(dateTime.Hour, dateTime.Minute, dateTime.Second);
        }

        public override string ToString() { return _time.ToString(); }
        public bool Equals(TimeOnly other) { return _time == other._time; }
        public override bool Equals(object obj) { return obj is TimeOnly && Equals((TimeOnly)obj); }
        public override int GetHashCode() { return _time.GetHashCode(); }
    }
}
