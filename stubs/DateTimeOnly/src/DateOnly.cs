// Stand-in for System.DateOnly of Portable.System.DateTimeOnly: the members Ical.Net 5.2.4 calls.
namespace System
{
    public readonly struct DateOnly : IEquatable<DateOnly>
    {
        private readonly DateTime _date;

        public DateOnly(int year, int month, int day)
        {
            _date = new DateTime(year, month, day);
        }

        public int Year { get { return _date.Year; } }
        public int Month { get { return _date.Month; } }
        public int Day { get { return _date.Day; } }

        public static DateOnly FromDateTime(DateTime dateTime)
        {
            return new DateOnly(dateTime.Year, dateTime.Month, dateTime.Day);
        }

        public DateOnly AddDays(int value) { return FromDateTime(_date.AddDays(value)); }
        public DateOnly AddMonths(int value) { return FromDateTime(_date.AddMonths(value)); }
        public DateOnly AddYears(int value) { return FromDateTime(_date.AddYears(value)); }

        /// <summary>
        /// Formats as DateTime does: "o" adds a midnight time and time specifiers print zeros,
        /// where System.DateOnly writes the date alone or throws FormatException.
        /// </summary>
        public string ToString(string format, IFormatProvider provider) { return _date.ToString(format, provider); }
        public override string ToString() { return _date.ToString("d"); }

        public bool Equals(DateOnly other) { return _date == other._date; }
        public override bool Equals(object obj) { return obj is DateOnly && Equals((DateOnly)obj); }
        public override int GetHashCode() { return _date.GetHashCode(); }
    }
}
