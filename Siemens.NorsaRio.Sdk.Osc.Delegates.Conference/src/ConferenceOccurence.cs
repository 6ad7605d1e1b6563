/*
 * Describes when a conference recurs and stores each value as given, returning it through a
 * getter. It holds a recurrence type, a count, weekdays, an expiration date, and day, week, month
 * and interval numbers. ConferenceAttributes holds it as an optional part. Which fields matter for
 * which recurrence type is not decided in this class.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Conference
{
	/// <summary>
	/// Class to hold ConferenceOccurence attributes.
	/// </summary>
	public class ConferenceOccurence
	{
		private ReoccurenceType reoccurenceTypeField;
		private long numberOfReoccurencesField;
		private Weekdays[] dayInWeekField;
		private string expirationDateField;
		private int dayInMonthField;
		private int weekInMonthField;
		private int monthInYearField;
		private int dayInYearField;
		private int intervalField;
		/// <summary>
		/// No value is checked; the weekday array is kept by reference, so later changes the caller
		/// makes to it show through getDayInWeek.
		/// </summary>
		public ConferenceOccurence(ReoccurenceType reoccurenceType, long numberOfReoccurences,
			  Weekdays[] dayInWeek, string expirationDate, int dayInMonth, int weekInMonth,
			  int monthInYear, int dayInYear, int interval)
		{
			this.reoccurenceTypeField = reoccurenceType;
			this.numberOfReoccurencesField = numberOfReoccurences;
			this.dayInWeekField = dayInWeek;
			this.expirationDateField = expirationDate;
			this.dayInMonthField = dayInMonth;
			this.weekInMonthField = weekInMonth;
			this.monthInYearField = monthInYear;
			this.dayInYearField = dayInYear;
			this.intervalField = interval;
		}

		public ReoccurenceType getReoccurenceType()
		{
			return this.reoccurenceTypeField;
		}
		public long getNumberOfReoccurences()
		{
			return this.numberOfReoccurencesField;
		}
		public Weekdays[] getDayInWeek()
		{
			return this.dayInWeekField;
		}
		public string getExpirationDate()
		{
			return this.expirationDateField;
		}
		public int getDayInMonth()
		{
			return this.dayInMonthField;
		}
		public int getWeekInMonth()
		{
			return this.weekInMonthField;
		}
		public int getMonthInYear()
		{
			return this.monthInYearField;
		}
		public int getDayInYear()
		{
			return this.dayInYearField;
		}
		public int getInterval()
		{
			return this.intervalField;
		}
		
		public override string ToString()
		{
			return "<ConferenceOccurence Type=\"" + this.reoccurenceTypeField + "\" Number=\"" +  this.numberOfReoccurencesField +
				   "\" Day In Week=\"" + this.dayInWeekField + "\" Expiration Date=\"" + this.expirationDateField + "\" Day In Month=\"" + this.dayInMonthField +
				   "\" Week In Month=\"" + this.weekInMonthField + "\" Month In Year=\"" + this.monthInYearField + "\" Day In Year=\"" + this.dayInYearField +
				   "\" Interval=\"" + this.intervalField + "\" /ConferenceOccurence>\n";
		}
		/// <summary>
		/// Several names share a value: NONE equals ONCE (2), MONTHLY_MONTH equals MONTHLY (4) and
		/// YEARLY_WEEKS equals YEARLY (5). They cannot be told apart at run time, and a switch
		/// cannot list both names of one value.
		/// </summary>
		public enum ReoccurenceType
		{
			WEEKLY = 0,
			DAILY = 1,
			ONCE= 2,
			CONSTANT = 3,
			MONTHLY = 4,
			YEARLY = 5,
			MONTHLY_WEEKS = 6,
			NONE = ONCE,
			MONTHLY_MONTH = MONTHLY,
			YEARLY_WEEKS = YEARLY
		}
		/// <summary>
		/// Numbered from Sunday as 0 to Saturday as 6, the same order as System.DayOfWeek.
		/// </summary>
		public enum Weekdays
		{
			SUNDAY = 0,
			MONDAY = 1,
			TUESDAY = 2,
			WEDNESDAY = 3,
			THURSDAY = 4,
			FRIDAY = 5,
			SATURDAY = 6
		}

	}
}
