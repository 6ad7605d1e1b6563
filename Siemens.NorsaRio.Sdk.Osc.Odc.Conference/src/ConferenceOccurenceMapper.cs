/*
 * Converts a conference recurrence description between the OptiClient remote-control
 * ConferenceOccurence and the delegate API ConferenceOccurence, in both directions, through a
 * single shared instance. Each direction maps the recurrence type and the weekday list enum by
 * enum with a switch, and copies the numeric and date fields unchanged. Null input yields null,
 * which ConferenceAttributeMapper relies on when a conference has no occurrence. The two
 * directions stay symmetric only while both switches list the same cases.
 */
using Weekdays = Siemens.OptiClient.RemoteControlObjects.Weekdays;
using Siemens.NorsaRio.Sdk.Osc.Delegates.Conference;

namespace Siemens.NorsaRio.Sdk.Osc.Odc.Conference
{
    /// <summary>
    /// Mapper class for OptiClient occurence and conference occurence objects.
    /// </summary>
    internal sealed class ConferenceOccurenceMapper
    {
        /// <summary>
        /// Created once at type initialisation; the mapper holds no fields, so every caller shares
        /// this one instance.
        /// </summary>
        private static readonly ConferenceOccurenceMapper INSTANCE = new ConferenceOccurenceMapper();
        private ConferenceOccurenceMapper()
        {
        }

        /// <summary>
        /// Returns the instance of ConferenceOccurenceMapper class
        /// </summary>
        /// <returns></returns>
        public static ConferenceOccurenceMapper getInstance()
        {
            return INSTANCE;
        }

        /// <summary>
        /// Maps the ODC Conference Occurence object to the API Conference Occurence object
        /// </summary>
        /// <param name="odcOccurence"></param>
        /// <returns></returns>
        internal ConferenceOccurence mapToAPIObject(OptiClient.RemoteControlObjects.ConferenceOccurence odcOccurence)
        {
            if (odcOccurence != null)
            {
                ConferenceOccurence.ReoccurenceType recurrenceType;
                // Five recurrence types are matched by name. Every other value, including
                // MONTHLY_MONTH itself, lands in default and becomes MONTHLY_MONTH, so an unlisted
                // value maps to MONTHLY_MONTH instead of failing.
                switch (odcOccurence.recurrenceType)
                {
                    case OptiClient.RemoteControlObjects.ConferenceRecurrenceType.DAILY:
                        recurrenceType = Delegates.Conference.ConferenceOccurence.ReoccurenceType.DAILY;
                        break;
                    case OptiClient.RemoteControlObjects.ConferenceRecurrenceType.MONTHLY_WEEKS:
                        recurrenceType = Delegates.Conference.ConferenceOccurence.ReoccurenceType.MONTHLY_WEEKS;
                        break;
                    case OptiClient.RemoteControlObjects.ConferenceRecurrenceType.YEARLY_WEEKS:
                        recurrenceType = Delegates.Conference.ConferenceOccurence.ReoccurenceType.YEARLY_WEEKS;
                        break;
                    case OptiClient.RemoteControlObjects.ConferenceRecurrenceType.NONE:
                        recurrenceType = Delegates.Conference.ConferenceOccurence.ReoccurenceType.NONE;
                        break;
                    case OptiClient.RemoteControlObjects.ConferenceRecurrenceType.WEEKLY:
                        recurrenceType = Delegates.Conference.ConferenceOccurence.ReoccurenceType.WEEKLY;
                        break;
                    default:
                        recurrenceType = Delegates.Conference.ConferenceOccurence.ReoccurenceType.MONTHLY_MONTH;
                        break;
                }

                // This stays null when the client sends no weekday list, so the API object gets
                // null rather than an empty array; an empty list gives an empty array.
                Delegates.Conference.ConferenceOccurence.Weekdays[] apiWeekdays = null;
                if(odcOccurence.dayInWeek != null)
                {
                    int size = odcOccurence.dayInWeek.Length;
                    apiWeekdays = new Delegates.Conference.ConferenceOccurence.Weekdays[size];

                    // Position i of the output always matches position i of the input, so order
                    // and duplicates are kept: [FRIDAY, MONDAY, FRIDAY] becomes the same three API
                    // values in the same order.
                    for (int i = 0; i < size; i++)
                    {
                        switch (odcOccurence.dayInWeek[i])
                        {
                            // MONDAY is written with its full name while the other cases use the
                            // Weekdays alias; both refer to the same OptiClient enum.
                            case OptiClient.RemoteControlObjects.Weekdays.MONDAY:
                                apiWeekdays[i] = Delegates.Conference.ConferenceOccurence.Weekdays.MONDAY;
                                break;
                            case Weekdays.TUESDAY:
                                apiWeekdays[i] = Delegates.Conference.ConferenceOccurence.Weekdays.TUESDAY;
                                break;
                            case Weekdays.WEDNESDAY:
                                apiWeekdays[i] = Delegates.Conference.ConferenceOccurence.Weekdays.WEDNESDAY;
                                break;
                            case Weekdays.THURSDAY:
                                apiWeekdays[i] = Delegates.Conference.ConferenceOccurence.Weekdays.THURSDAY;
                                break;
                            case Weekdays.FRIDAY:
                                apiWeekdays[i] = Delegates.Conference.ConferenceOccurence.Weekdays.FRIDAY;
                                break;
                            case Weekdays.SATURDAY:
                                apiWeekdays[i] = Delegates.Conference.ConferenceOccurence.Weekdays.SATURDAY;
                                break;
                            // SUNDAY is reached only through default, so any weekday value not
                            // listed above is reported as SUNDAY.
                            default:
                                apiWeekdays[i] = Delegates.Conference.ConferenceOccurence.Weekdays.SUNDAY;
                                break;
                        }
                    }
                }

                // Argument order must match the API constructor: type, number of recurrences,
                // weekdays, expiry date, day in month, week in month, month in year, day in year,
                // interval. The non-enum values pass through unchanged.
                return new ConferenceOccurence(recurrenceType,
                    odcOccurence.numberOfRecurrences,
                    apiWeekdays,
                    odcOccurence.expireDate,
                    odcOccurence.dayInMonth,
                    odcOccurence.weekInMonth,
                    odcOccurence.monthInYear,
                    odcOccurence.dayInYear,
                    odcOccurence.interval);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Maps API Conference Occurence object to ODC Conference Occurence object.
        /// </summary>
        /// <param name="apiOccurence"></param>
        /// <returns></returns>
        internal OptiClient.RemoteControlObjects.ConferenceOccurence mapToODCObject(ConferenceOccurence apiOccurence)
        {
            // Null maps to null, as in mapToAPIObject.
            if (apiOccurence != null)
            {
                OptiClient.RemoteControlObjects.ConferenceOccurence odcOccurence =
                    new OptiClient.RemoteControlObjects.ConferenceOccurence();

                OptiClient.RemoteControlObjects.ConferenceRecurrenceType conferenceRecurrenceType;
                // This uses the same fallback as the opposite direction. DAILY, MONTHLY_WEEKS,
                // YEARLY_WEEKS, NONE and WEEKLY match by name and everything else becomes
                // MONTHLY_MONTH, so a round trip keeps each of these six values.
                switch (apiOccurence.getReoccurenceType())
                {
                    case Delegates.Conference.ConferenceOccurence.ReoccurenceType.DAILY:
                        conferenceRecurrenceType = OptiClient.RemoteControlObjects.ConferenceRecurrenceType.DAILY;
                        break;
                    case Delegates.Conference.ConferenceOccurence.ReoccurenceType.MONTHLY_WEEKS:
                        conferenceRecurrenceType = OptiClient.RemoteControlObjects.ConferenceRecurrenceType.MONTHLY_WEEKS;
                        break;
                    case Delegates.Conference.ConferenceOccurence.ReoccurenceType.YEARLY_WEEKS:
                        conferenceRecurrenceType = OptiClient.RemoteControlObjects.ConferenceRecurrenceType.YEARLY_WEEKS;
                        break;
                    case Delegates.Conference.ConferenceOccurence.ReoccurenceType.NONE:
                        conferenceRecurrenceType = OptiClient.RemoteControlObjects.ConferenceRecurrenceType.NONE;
                        break;
                    case Delegates.Conference.ConferenceOccurence.ReoccurenceType.WEEKLY:
                        conferenceRecurrenceType = OptiClient.RemoteControlObjects.ConferenceRecurrenceType.WEEKLY;
                        break;
                    default:
                        conferenceRecurrenceType = OptiClient.RemoteControlObjects.ConferenceRecurrenceType.MONTHLY_MONTH;
                        break;
                }

                Weekdays[] weekdays = null;
                // A null weekday list stays null on the client object. For [TUESDAY] the loop runs
                // once and writes Weekdays.TUESDAY into a one-element array.
                if (apiOccurence.getDayInWeek() != null)
                {
                    int size = apiOccurence.getDayInWeek().Length;
                    weekdays = new Weekdays[size];

                    for (int i = 0; i < size; i++)
                    {
                        switch (apiOccurence.getDayInWeek()[i])
                        {
                            case Delegates.Conference.ConferenceOccurence.Weekdays.MONDAY:
                                weekdays[i] = Weekdays.MONDAY;
                                break;
                            case Delegates.Conference.ConferenceOccurence.Weekdays.TUESDAY:
                                weekdays[i] = Weekdays.TUESDAY;
                                break;
                            case Delegates.Conference.ConferenceOccurence.Weekdays.WEDNESDAY:
                                weekdays[i] = Weekdays.WEDNESDAY;
                                break;
                            case Delegates.Conference.ConferenceOccurence.Weekdays.THURSDAY:
                                weekdays[i] = Weekdays.THURSDAY;
                                break;
                            case Delegates.Conference.ConferenceOccurence.Weekdays.FRIDAY:
                                weekdays[i] = Weekdays.FRIDAY;
                                break;
                            case Delegates.Conference.ConferenceOccurence.Weekdays.SATURDAY:
                                weekdays[i] = Weekdays.SATURDAY;
                                break;
                            // As in the other direction, SUNDAY and any unlisted value fall to
                            // default and become SUNDAY.
                            default:
                                weekdays[i] = Weekdays.SUNDAY;
                                break;
                        }
                    }
                }

                // The fields are assigned after both enum conversions. The plain values are copied
                // with no range checks, so an interval of 0 or a negative recurrence count reaches
                // the client as is.
                odcOccurence.recurrenceType = conferenceRecurrenceType;
                odcOccurence.numberOfRecurrences = apiOccurence.getNumberOfReoccurences();
                odcOccurence.dayInWeek = weekdays;
                odcOccurence.expireDate = apiOccurence.getExpirationDate();
                odcOccurence.dayInMonth = apiOccurence.getDayInMonth();
                odcOccurence.weekInMonth = apiOccurence.getWeekInMonth();
                odcOccurence.monthInYear = apiOccurence.getMonthInYear();
                odcOccurence.dayInYear = apiOccurence.getDayInYear();
                odcOccurence.interval = apiOccurence.getInterval();

                return odcOccurence;
            }

            return null;
        }
    }
}
