/*
 * Builds iCalendar text for an Outlook appointment and keeps it as a string and as UTF-8 bytes.
 * The constructor runs CreateICal, which chains three text passes. Create serializes an Ical.Net
 * event with start, end, location, attendees and either a recurrence id or a recurrence rule.
 * AddTimeZone splices in hand-built VTIMEZONE blocks taken from .NET TimeZoneInfo adjustment
 * rules, and ChangeDtStamp appends Z to the DTSTAMP value. Each pass logs and returns null on an
 * exception, so once one pass fails the later ones also fail and the stored text ends up null.
 */
using Siemens.NorsaRio.Office.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Ical.Net;
using Ical.Net.Serialization;
using Ical.Net.CalendarComponents;
using Ical.Net.DataTypes;
using Microsoft.Office.Interop.Outlook;
using Exception = System.Exception;
using RecurrencePattern = Ical.Net.DataTypes.RecurrencePattern;

namespace Siemens.NorsaRio.Office.Conference
{
	#region Ical as modified for siemens.NorsaRio namespace
	public class ICal
	{
		/// <summary>
		/// Holds one STANDARD or DAYLIGHT sub-block for AddTimeZone. rule is either a complete
		/// "RRULE:..." line or empty, and both offsets are signed "+hhmm" or "-hhmm" strings.
		/// </summary>
		internal struct TimeZoneSettings
		{
			internal string rule;
			internal string offsetto;
			internal string offsetfrom;
		}

		/// <summary>
		/// Result of CreateICal; it is null when any of the three passes threw.
		/// </summary>
		private string ical; //iCal as String
		private static PridaLor.Logger.LogDispatcher log = PridaLor.Logger.LogDispatcher.Instance;
		/// <summary>
		/// Separator placed between the VTIMEZONE lines that AddTimeZone builds. It is public,
		/// static and writable, so a change to it affects every instance built afterwards.
		/// </summary>
		public static string newLine = "\r\n";
		private _AppointmentItem appointment;
		/// <summary>
		/// When this is null or empty, Create takes the attendees from the appointment's Outlook
		/// recipients instead.
		/// </summary>
		private List<ConferenceSettingsParticipant> attendees;

		/// <summary>
		/// Converts a <see cref="DateTime"/> object to an iCalendar date string, with an optional "Z" appended.
		/// </summary>
		public static string DateTime2iCalString(DateTime dt, bool bIncludeZ = false)
		{
			// Writes yyyyMMddTHHmmss by prefixing a "0" to each part below 10. Month 4, day 7 and
			// 02:05:09 become "0407T020509" after the year. The year is not padded, and the
			// DateTime Kind is ignored, so the caller decides whether the value is local or UTC.
			string s = dt.Year.ToString();
			if (dt.Month < 10)
				s += "0";
			s += dt.Month.ToString();
			if (dt.Day < 10)
				s += "0";
			s += dt.Day.ToString() + "T";

			if (dt.Hour < 10)
				s += "0";
			s += dt.Hour.ToString();
			if (dt.Minute < 10)
				s += "0";
			s += dt.Minute.ToString();
			if (dt.Second < 10)
				s += "0";
			s += dt.Second.ToString() + (bIncludeZ ? "Z" : "");

			return s;
		}

		/// <summary>
		/// The whole text is built here, once; ToString and iCalBytes only read the stored result.
		/// </summary>
		public ICal(_AppointmentItem appointment, List<ConferenceSettingsParticipant> attendees = null)
		{
			this.appointment = appointment;
			this.attendees = attendees;
			CreateICal();
		}

		public override string ToString()
		{
			return ical;
		}

		public byte[] iCalBytes
		{
			get
			{
				// GetBytes writes no byte order mark. A null result, left by a failed build, makes
				// GetBytes throw.
				var encoding = new UTF8Encoding();
				return encoding.GetBytes(ical);
			}
		}

		internal void CreateICal()
		{
			string ical = null;


			// The order matters. AddTimeZone searches for the VERSION line the serializer writes,
			// and ChangeDtStamp searches for the DTSTAMP line, so both need Create's text as
			// input.
			ical = Create(appointment, attendees);

			ical = AddTimeZone(ical, appointment);

			ical = ChangeDtStamp(ical);

			this.ical = ical;

			// Only success is logged here; the pass that failed has already logged its exception.
			if (!string.IsNullOrEmpty(this.ical))
			{
				log.debug("iCalendar successfully created");
			}
		}

		/// <summary>
		/// Ical.Net 5's CalDateTime(value, tzId), built by reflection: the compiler cannot choose among
		/// its constructors, as others take System.DateOnly of a strong-named assembly (not served;
		/// stubs/DateTimeOnly stands in for it at run time).
		/// </summary>
		private static CalDateTime NewCalDateTime(string value, string tzId)
		{
			// Activator picks the matching constructor at run time from the argument values, and
			// the cast turns the object result back into a CalDateTime.
			return (CalDateTime)Activator.CreateInstance(typeof(CalDateTime), value, tzId);
		}

		/// <summary>
		/// Run of the mill serialization of a CalendarEvent object provided by Outlook.
		/// </summary>
		internal static string Create(_AppointmentItem appointmentItem, List<ConferenceSettingsParticipant> attendees)
		{
			string iCalendar = null;

			try
			{
				// Create the event
				CalDateTime startTime = NewCalDateTime(DateTime2iCalString(appointmentItem.StartInStartTimeZone), appointmentItem.StartTimeZone.ID);
				// The end uses the appointment's own end zone, which can differ from the start
				// zone. Both values are wall-clock times in their zone without Z, tagged with the
				// Outlook zone ID that AddTimeZone later looks up with TimeZoneInfo.
				CalDateTime endTime = NewCalDateTime(DateTime2iCalString(appointmentItem.EndInEndTimeZone), appointmentItem.EndTimeZone.ID);
				// DtStamp is the current UTC time, formatted without Z and with no zone.
				// ChangeDtStamp appends the Z to the serialized line afterwards.
				CalendarEvent evt = new CalendarEvent
				{
					DtStamp = NewCalDateTime(DateTime2iCalString(DateTime.Now.ToUniversalTime()), null),
					DtStart = startTime,
					DtEnd = endTime,
					Location = appointmentItem.Location
				};

				evt.Attendees = new List<Attendee>();
				// Without a settings list, every Outlook recipient becomes an attendee with RSVP
				// requested. Its mailto URI uses the address returned by
				// AddinUtil.GetSmtpOfRecipient.
				if (attendees == null || attendees.Count == 0)
				{
					foreach (Recipient attendee in appointmentItem.Recipients)
					{

						Attendee ical_attendee = new Attendee();

						ical_attendee.CommonName = attendee.Name;
						ical_attendee.Rsvp = true;
						ical_attendee.Value = new Uri("mailto:" + AddinUtil.GetSmtpOfRecipient(attendee));
						evt.Attendees.Add(ical_attendee);
					}
				}
				else
				{
                    // A participant is skipped when its check flag is off, when its handle or
                    // first URI contains "nobody", or when its first URI is empty.
                    for (int i = 0; i < attendees.Count; i++)
                    {
                        try
                        {
                            if (!attendees[i].check)
                            {
                                continue;
                            }
                            if ((attendees[i].getHandle().Contains("nobody")) || (attendees[i].getUri(0).Contains("nobody")) || (attendees[i].getUri(0) == ""))
                            {
                                continue;
                            }

                        }
                        catch (Exception ex)
                        {
                            // After a logged exception the loop does not continue, so the
                            // participant still reaches the attendee code below.
                            log.error("Exception {0}", ex);
                        }

                        Attendee ical_attendee = new Attendee();
					    ical_attendee.CommonName = attendees[i].getName();
					    ical_attendee.Rsvp = true;
					    // Only the first e-mail address is used. An empty list throws here,
					    // outside the inner try, so the outer catch makes Create return null.
					    ical_attendee.Value = new Uri("mailto:" + attendees[i].getEMails()[0]);
					    evt.Attendees.Add(ical_attendee);
                    }
				}
				// Handle recurring events
				if (appointmentItem.IsRecurring)
				{
					// A single occurrence or an exception of a series gets a RECURRENCE-ID and no
					// rule; only the series master carries an RRULE.
					if (appointmentItem.RecurrenceState == OlRecurrenceState.olApptException
						|| appointmentItem.RecurrenceState == OlRecurrenceState.olApptOccurrence)
					{
						// Date of orginal start date of appointment instance, or 
						// Date in form of specified type identifying the date of the
						// occurrence, in UTC time.
						DateTime dt = (DateTime)GetPropertyExceptionReplaceTime(appointmentItem);
						// The property value is unboxed to DateTime, so a null result throws and
						// Create returns null. ToLocalTime converts it to the machine's local
						// time, and that time is then tagged with the appointment's start zone ID.
						CalDateTime recurrenceId = NewCalDateTime(DateTime2iCalString(dt.ToLocalTime()), appointmentItem.StartTimeZone.ID);
						evt.RecurrenceId = recurrenceId;
					}
					else
					{
						// The master appointment gets exactly one RRULE, converted from Outlook's
						// pattern object.
						evt.RecurrenceRules = new List<RecurrencePattern>()
					{
						ParseRecurrencePattern(appointmentItem.GetRecurrencePattern())
					};
					}
				}

				// The serialized text contains a VERSION:2.0 line and a DTSTAMP line, which
				// AddTimeZone and ChangeDtStamp rewrite by plain text replacement.
				CalendarSerializer serializer = new CalendarSerializer(new SerializationContext());
				Calendar iCalendarObject = new Calendar();
				iCalendarObject.Events.Add(evt);
				iCalendar = serializer.SerializeToString(iCalendarObject);
			}
			catch (Exception ex)
			{
				log.error("Exception during Create {0}", ex);
			}
			return iCalendar;
		}

		/// <summary>
		/// Returns the exception replace time Outlook MAPI property.
		/// </summary>
		internal static object GetPropertyExceptionReplaceTime(_AppointmentItem appointmentItem)
		{
			try
			{
				// Reads a MAPI property addressed by its schema path. Any exception is logged and
				// null is returned, as is a null value.
				object prop = appointmentItem.PropertyAccessor.GetProperty(
					"http://schemas.microsoft.com/mapi/id/{00062002-0000-0000-C000-000000000046}/82280040");

				if (prop != null)
					return prop;
			}
			catch (Exception ex)
			{
				log.error("Exception during GetPropertyExceptionReplaceTime {0}", ex);
			}
			return null;
		}

		internal static string AddTimeZone(string iCal, _AppointmentItem appointmentItem)
		{
			// Builds a VTIMEZONE for the start zone, and a second one only when the end zone ID
			// differs. Both go into the text by replacing every "VERSION:2.0" with a copy of that
			// line followed by the blocks. Each sub-block starts its rules at a fixed DTSTART in
			// 1601. The last END:VTIMEZONE gets no separator, because the line break that followed
			// the original VERSION line ends it.
			string iCalOut = null;

			try
			{
				TimeZoneSettings standardTimeZone;
				TimeZoneSettings daylightTimeZone;

				// VTIMEZONE string
				string timeZoneString = "VERSION:2.0" + newLine;
				// The rules and offsets come from the adjustment rule in force on the
				// appointment's Start date.
				GetTimeZoneInfo(appointmentItem.Start, appointmentItem.StartTimeZone.ID, out standardTimeZone, out daylightTimeZone);
				// Start time zone information
				timeZoneString += "BEGIN:VTIMEZONE" + newLine;
				timeZoneString += "TZID:" + appointmentItem.StartTimeZone.ID + newLine;

				timeZoneString += "BEGIN:STANDARD" + newLine;
				timeZoneString += "DTSTART:16010101T000000" + newLine;
				// STANDARD is always written, but its RRULE only when a daylight rule was found. A
				// zone without daylight saving therefore gets a single STANDARD whose from and to
				// offsets are equal.
				if (!string.IsNullOrEmpty(standardTimeZone.rule)) timeZoneString += standardTimeZone.rule + newLine;
				timeZoneString += "TZOFFSETFROM:" + standardTimeZone.offsetfrom + newLine;
				timeZoneString += "TZOFFSETTO:" + standardTimeZone.offsetto + newLine;
				timeZoneString += "END:STANDARD" + newLine;

				// DAYLIGHT needs all three fields to be filled; GetTimeZoneInfo leaves them empty
				// when no adjustment rule covers the date.
				if (!string.IsNullOrEmpty(daylightTimeZone.rule) && !string.IsNullOrEmpty(daylightTimeZone.offsetfrom) && !string.IsNullOrEmpty(daylightTimeZone.offsetto))
				{
					timeZoneString += "BEGIN:DAYLIGHT" + newLine;
					timeZoneString += "DTSTART:16010101T000000" + newLine;
					timeZoneString += daylightTimeZone.rule + newLine;
					timeZoneString += "TZOFFSETFROM:" + daylightTimeZone.offsetfrom + newLine;
					timeZoneString += "TZOFFSETTO:" + daylightTimeZone.offsetto + newLine;
					timeZoneString += "END:DAYLIGHT" + newLine;
				}
				timeZoneString += "END:VTIMEZONE";

				// With equal IDs, the one VTIMEZONE serves both DTSTART and DTEND.
				if (string.Compare(appointmentItem.StartTimeZone.ID, appointmentItem.EndTimeZone.ID) != 0)
				{
					// End time zone info.
					GetTimeZoneInfo(appointmentItem.End, appointmentItem.EndTimeZone.ID, out standardTimeZone, out daylightTimeZone);
					// The out structs are reused and now hold the end zone's data, taken at the
					// End date.
					timeZoneString += newLine;
					timeZoneString += "BEGIN:VTIMEZONE" + newLine;
					timeZoneString += "TZID:" + appointmentItem.EndTimeZone.ID + newLine;

					timeZoneString += "BEGIN:STANDARD" + newLine;
					timeZoneString += "DTSTART:16010101T000000" + newLine;
					if (!string.IsNullOrEmpty(standardTimeZone.rule)) timeZoneString += standardTimeZone.rule + newLine;
					timeZoneString += "TZOFFSETFROM:" + standardTimeZone.offsetfrom + newLine;
					timeZoneString += "TZOFFSETTO:" + standardTimeZone.offsetto + newLine;
					timeZoneString += "END:STANDARD" + newLine;

					if (!string.IsNullOrEmpty(daylightTimeZone.rule) && !string.IsNullOrEmpty(daylightTimeZone.offsetfrom) && !string.IsNullOrEmpty(daylightTimeZone.offsetto))
					{
						timeZoneString += "BEGIN:DAYLIGHT" + newLine;
						timeZoneString += "DTSTART:16010101T000000" + newLine;
						timeZoneString += daylightTimeZone.rule + newLine;
						timeZoneString += "TZOFFSETFROM:" + daylightTimeZone.offsetfrom + newLine;
						timeZoneString += "TZOFFSETTO:" + daylightTimeZone.offsetto + newLine;
						timeZoneString += "END:DAYLIGHT" + newLine;
					}
					timeZoneString += "END:VTIMEZONE";
				}
				// Build new string
				iCalOut = iCal.Replace("VERSION:2.0", timeZoneString);
			}
			catch (Exception ex)
			{
				log.error("Exception during AddTimeZone {0}", ex);
			}
			return iCalOut;
		}

		/// <summary>
		/// Gets standard and daylight time zone information for a given date and timezone id.
		/// </summary>
		/// <param name="currentDate">The current date.</param>
		/// <param name="timezoneId">The ID for the timezone you want adjustment information about.</param>
		/// <param name="standard">Timezone information for standard dates.</param>
		/// <param name="daylight">Timezone information for daylight savings dates.</param>
		internal static void GetTimeZoneInfo(DateTime currentDate, string timezoneId, out TimeZoneSettings standard, out TimeZoneSettings daylight)
		{
			log.debug("Get time zone information for id: {0}", timezoneId);

			// An ID that the system does not know makes FindSystemTimeZoneById throw. The
			// exception reaches AddTimeZone's catch, which then returns null.
			TimeZoneInfo systemTimeZone = TimeZoneInfo.FindSystemTimeZoneById(timezoneId);

			TimeZoneInfo.AdjustmentRule[] adjustmentRules = systemTimeZone.GetAdjustmentRules();
			//  Name	"Pacific Standard Time"	string
			//  BaseUtcOffset	{-08:00:00}	System.TimeSpan
			//  SupportsDaylightSavingTime	true	bool
			//      [0]	{08/01/2013 12:00:00 AM - 08/01/2013 12:00:00 AM [NoDaylightTransitions]}	System.TimeZoneInfo.AdjustmentRule
			//      [1]	{08/01/2013 12:00:00 AM - 12/31/9999 12:00:00 AM [Start=04/07/2013 02:00:00; End=11/03/2013 02:00:00; Delta=+01:00:00]}	System.TimeZoneInfo.AdjustmentRule

			// WE NEED TO FIND THE CORRECT RULE USING OUR currentDate
			// Find Correct AdjustmentRule
			string tzstandard = string.Empty;
			string tzdaylight = string.Empty;

			string rrulestandard = string.Empty;
			string rruledaylight = string.Empty;

			string offsetto = string.Empty;
			string offsetfrom = string.Empty;

			TimeSpan currbias = TimeSpan.Zero;
			TimeSpan currdst = TimeSpan.Zero;
			TimeZoneInfo.AdjustmentRule adjustmentRule = null;

			// Takes the first rule whose DateStart..DateEnd range holds the date part of
			// currentDate. In the list shown above, a later date matches only [1], but the one day
			// both entries cover matches [0] first, since the loop stops at the first hit.
			if (adjustmentRules.Length > 0)
			{
				foreach (TimeZoneInfo.AdjustmentRule _adjustmentRule in adjustmentRules)
				{
					if (currentDate.Date >= _adjustmentRule.DateStart && currentDate.Date <= _adjustmentRule.DateEnd)
					{
						adjustmentRule = _adjustmentRule;
						break;
					}
				}
			}


			// adjustmentRule is null when the zone has no rules or none of them covers the date.
			if (adjustmentRule != null)
			{
				// We got our adjustment rule
				TimeZoneInfo.TransitionTime daylightTransitionStart = adjustmentRule.DaylightTransitionStart;

				if (daylightTransitionStart.IsFixedDateRule)
				{
					// The day name is cut to two capital letters, so Sunday becomes "SU", and Week
					// 5 (last week of the month) becomes -1. Week 2, Sunday, month 3 gives
					// "RRULE:FREQ=YEARLY;BYDAY=2SU;BYMONTH=3". Both branches write the same text
					// from Week, DayOfWeek and Month, and the Day field is not read.
					string firstDOW = daylightTransitionStart.DayOfWeek.ToString().ToUpper().Substring(0, 2);
					rruledaylight = string.Format("RRULE:FREQ=YEARLY;BYDAY={0}{1};BYMONTH={2}", daylightTransitionStart.Week == 5 ? -1 : daylightTransitionStart.Week, firstDOW, daylightTransitionStart.Month);
				}
				else
				{
					string firstDOW = daylightTransitionStart.DayOfWeek.ToString().ToUpper().Substring(0, 2);
					rruledaylight = string.Format("RRULE:FREQ=YEARLY;BYDAY={0}{1};BYMONTH={2}", daylightTransitionStart.Week == 5 ? -1 : daylightTransitionStart.Week, firstDOW, daylightTransitionStart.Month);
				}

				TimeZoneInfo.TransitionTime daylightTransitionEnd = adjustmentRule.DaylightTransitionEnd;
				// The end of daylight time is the start of standard time, so this rule goes into
				// the STANDARD block. Week 1, Sunday, month 11 gives "BYDAY=1SU;BYMONTH=11".
				if (daylightTransitionEnd.IsFixedDateRule)
				{
					string secondDOW = daylightTransitionEnd.DayOfWeek.ToString().ToUpper().Substring(0, 2);
					rrulestandard = string.Format("RRULE:FREQ=YEARLY;BYDAY={0}{1};BYMONTH={2}", daylightTransitionEnd.Week == 5 ? -1 : daylightTransitionEnd.Week, secondDOW, daylightTransitionEnd.Month);
				}
				else
				{
					string secondDOW = daylightTransitionEnd.DayOfWeek.ToString().ToUpper().Substring(0, 2);
					rrulestandard = string.Format("RRULE:FREQ=YEARLY;BYDAY={0}{1};BYMONTH={2}", daylightTransitionEnd.Week == 5 ? -1 : daylightTransitionEnd.Week, secondDOW, daylightTransitionEnd.Month);
				}

				// OffsetFrom might not do this in some cases
				// http://www.kanzaki.com/docs/ical/offsetFrom.html
				// http://en.wikipedia.org/wiki/Coordinated_Universal_Time
				// -0800 means local time (PST here in our example) is 8 hours behind (i.e. earlier than) UTC.

				currdst = adjustmentRule.DaylightDelta;
				currbias = systemTimeZone.BaseUtcOffset; // UTC difference for PST == -08:00:00
				// For a daylight-saving zone the STANDARD part goes from the summer offset to the
				// base offset. For Pacific time that is base -08:00 plus delta 01:00, giving
				// "-0700" here and "-0800" on the next line. The "hhmm" format drops the sign, so
				// the sign is added by hand. A zero offset is written as "+0000".
				offsetfrom = ((currbias + currdst) >= TimeSpan.Zero ? "+" : "-") + (currbias + currdst).ToString("hhmm");
				// offsetto is the plain base offset, for example "-0800" in the Pacific case.
				offsetto = ((currbias) >= TimeSpan.Zero ? "+" : "-") + (currbias).ToString("hhmm");
				// daylightoffset to UTC

				tzstandard = ((currbias) >= TimeSpan.Zero ? "+" : "-") + (currbias).ToString("hhmm");
				// These are the same two values as above in the reverse order, so DAYLIGHT runs
				// from base to base plus delta, for example "-0800" to "-0700".
				tzdaylight = ((currbias + currdst) >= TimeSpan.Zero ? "+" : "-") + (currbias + currdst).ToString("hhmm");

				// STANDARD gets the daylight-end rule, with offsets from summer to base time.
				standard = new TimeZoneSettings
				{
					rule = rrulestandard,
					offsetfrom = offsetfrom,
					offsetto = offsetto
				};
				daylight = new TimeZoneSettings
				{
					rule = rruledaylight,
					offsetfrom = tzstandard,
					offsetto = tzdaylight
				};
			}
			else
			{
				// use base offset
				currbias = systemTimeZone.BaseUtcOffset; // UTC difference for PST == -08:00:00

				// Without a rule currdst stays zero, so from and to are both the base offset, for
				// example "+0100" twice. The daylight fields are left empty, so AddTimeZone writes
				// no DAYLIGHT block.
				offsetfrom = ((currbias + currdst) >= TimeSpan.Zero ? "+" : "-") + (currbias + currdst).ToString("hhmm");
				offsetto = ((currbias) >= TimeSpan.Zero ? "+" : "-") + (currbias).ToString("hhmm");
				// daylightoffset to UTC

				standard = new TimeZoneSettings
				{
					rule = string.Empty,
					offsetfrom = offsetfrom,
					offsetto = offsetto
				};
				daylight = new TimeZoneSettings
				{
					rule = string.Empty,
					offsetfrom = string.Empty,
					offsetto = string.Empty
				};
			}
		}

		/// <summary>
		/// Change Dtstamp value to UTC.  Outlook automation wrapper does
		/// not convert utc well.
		/// </summary>
		/// <param name="iCal"></param>
		/// <returns></returns>
		internal static string ChangeDtStamp(string iCal)
		{
			string iCalOut = null;
			try
			{
				// Takes 23 characters from the first "DTSTAMP": the 8 of "DTSTAMP:" plus 15 for
				// the value. Every occurrence of that text then gets a Z appended. Text without
				// DTSTAMP gives IndexOf -1, Substring throws, and null is returned.
				string dtstamp = iCal.Substring(iCal.IndexOf("DTSTAMP"), "DTSTAMP:YYYYMMDDTHHMMSS".Length);
				iCalOut = iCal.Replace(dtstamp, dtstamp + "Z");
			}
			catch (Exception ex)
			{
				log.error("Exception during ChangeDtStamp {0}", ex);
			}
			return iCalOut;
		}

		/// <summary>
		/// Gets a string description of the recurrence pattern and a recurrence pattern
		/// for some form of evt recurrence (daily, weekly, monthly, or yearly, or any variant thereof)
		/// </summary>
		/// <param name="RecurrencePattern"></param>
		/// <returns></returns>
		internal static RecurrencePattern ParseRecurrencePattern(Microsoft.Office.Interop.Outlook.RecurrencePattern RecurrencePattern)
		{
			// Dispatches on Outlook's recurrence type. Each helper fills Frequency, Interval and
			// the BY lists of rrule and returns an English description. Count then adds COUNT when
			// the series has an end. The description is only logged.
			RecurrencePattern rrule = new RecurrencePattern();
			string description = string.Empty;

			switch (RecurrencePattern.RecurrenceType)
			{
				case OlRecurrenceType.olRecursDaily:
					description = ParseDailyPattern(RecurrencePattern, rrule);
					break;
				case OlRecurrenceType.olRecursWeekly:
					description = ParseWeeklyPattern(RecurrencePattern, rrule);
					break;
				case OlRecurrenceType.olRecursMonthly:
					description = ParseMonthlyPattern(RecurrencePattern, rrule);
					break;
				case OlRecurrenceType.olRecursMonthNth:
					description = ParseMonthlyNthPattern(RecurrencePattern, rrule);
					break;
				case OlRecurrenceType.olRecursYearly:
					description = ParseYearlyPattern(RecurrencePattern, rrule);
					break;
				case OlRecurrenceType.olRecursYearNth:
					description = ParseYearlyNthPattern(RecurrencePattern, rrule);
					break;
			}
			description = description + "\n" + Count(RecurrencePattern, rrule);
			log.debug(description);

			return rrule;
		}


		private static string ParseDailyPattern(Microsoft.Office.Interop.Outlook.RecurrencePattern RecurrencePattern, RecurrencePattern rrule)
		{
			// Both branches set the same fields; the interval changes only the description.
			if (RecurrencePattern.Interval == 1)
			{
				rrule.Frequency = FrequencyType.Daily;
				rrule.Interval = RecurrencePattern.Interval;
				return "Recurs every day.";
			}
			else
			{
				rrule.Frequency = FrequencyType.Daily;
				rrule.Interval = RecurrencePattern.Interval;
				return "Recurs every " + Convert.ToString(RecurrencePattern.Interval) + " days.";
			}
		}

		private static string ParseWeeklyPattern(Microsoft.Office.Interop.Outlook.RecurrencePattern RecurrencePattern, RecurrencePattern rrule)
		{
			// ParseDaysOfWeek fills ByDay as a side effect.
			string DOWPattern = ParseDaysOfWeek(RecurrencePattern.DayOfWeekMask, rrule);
			// The "weekday" and "weekend day" texts leave the interval out of the description,
			// while rrule.Interval still carries it.
			if (DOWPattern == "weekday")
			{
				rrule.Frequency = FrequencyType.Weekly;
				rrule.Interval = RecurrencePattern.Interval;
				return "Recurs every weekday.";
			}
			else if (DOWPattern == "weekend day")
			{
				rrule.Frequency = FrequencyType.Weekly;
				rrule.Interval = RecurrencePattern.Interval;
				return "Recurs every weekend day.";
			}
			else
			{
				if (RecurrencePattern.Interval == 1)
				{
					rrule.Frequency = FrequencyType.Weekly;
					rrule.Interval = RecurrencePattern.Interval;
					return "Recurs every week on " + DOWPattern + ".";
				}
				else
				{
					rrule.Frequency = FrequencyType.Weekly;
					rrule.Interval = RecurrencePattern.Interval;
					return "Recurs every " + Convert.ToString(RecurrencePattern.Interval) + " weeks on " + DOWPattern + ".";
				}
			}
		}

		private static string ParseMonthlyPattern(Microsoft.Office.Interop.Outlook.RecurrencePattern RecurrencePattern, RecurrencePattern rrule)
		{
			// ByMonthDay takes Outlook's DayOfMonth as is. DayOfMonth 21 with Interval 2 gives
			// BYMONTHDAY=21 and "Recurs every 2 months on the 21st."
			if (RecurrencePattern.Interval == 1)
			{
				rrule.Frequency = FrequencyType.Monthly;
				rrule.Interval = RecurrencePattern.Interval;
				rrule.ByMonthDay = new List<int> { RecurrencePattern.DayOfMonth };
				return "Recurs on the " + Convert.ToString(RecurrencePattern.DayOfMonth) + ParseIntervalSuffix(RecurrencePattern.DayOfMonth) + " of each month.";
			}
			else
			{
				rrule.Frequency = FrequencyType.Monthly;
				rrule.Interval = RecurrencePattern.Interval;
				rrule.ByMonthDay = new List<int> { RecurrencePattern.DayOfMonth };
				return "Recurs every " + Convert.ToString(RecurrencePattern.Interval) + " months on the " + Convert.ToString(RecurrencePattern.DayOfMonth) + ParseIntervalSuffix(RecurrencePattern.DayOfMonth) + ".";
			}
		}

		private static string ParseMonthlyNthPattern(Microsoft.Office.Interop.Outlook.RecurrencePattern RecurrencePattern, RecurrencePattern rrule)
		{
			if (RecurrencePattern.Interval == 1)
			{
				rrule.Frequency = FrequencyType.Monthly;
				rrule.Interval = RecurrencePattern.Interval;
				// BySetPosition takes the Outlook Instance, except that Instance 5 means "last",
				// which iCalendar writes as -1.
				rrule.BySetPosition = new List<int> { RecurrencePattern.Instance == 5 ? -1 : RecurrencePattern.Instance };
				// ParseDaysOfWeek runs inside the return expression, so ByDay is filled only while
				// the description is built; removing that text would also drop the day list.
				// Instance 5 with Friday gives BYSETPOS=-1, BYDAY=FR and "last Friday".
				return "Recurs on the " + ParseInstance(RecurrencePattern.Instance) + " " + ParseDaysOfWeek(RecurrencePattern.DayOfWeekMask, rrule) + " of each month.";
			}
			else
			{
				rrule.Frequency = FrequencyType.Monthly;
				rrule.Interval = RecurrencePattern.Interval;
				rrule.BySetPosition = new List<int> { RecurrencePattern.Instance == 5 ? -1 : RecurrencePattern.Instance };
				return "Recurs every " + Convert.ToString(RecurrencePattern.Interval) + " months on the " + ParseInstance(RecurrencePattern.Instance) + " " + ParseDaysOfWeek(RecurrencePattern.DayOfWeekMask, rrule) + ".";
			}
		}

		private static string ParseYearlyPattern(Microsoft.Office.Interop.Outlook.RecurrencePattern RecurrencePattern, RecurrencePattern rrule)
		{
			// Outlook gives yearly intervals in months, so integer division by 12 yields years: 12
			// becomes 1 and 24 becomes 2.
			if (RecurrencePattern.Interval == 12)
			{
				rrule.Frequency = FrequencyType.Yearly;
				rrule.Interval = RecurrencePattern.Interval / 12;
				rrule.ByMonthDay = new List<int> { RecurrencePattern.DayOfMonth };
				rrule.ByMonth = new List<int> { RecurrencePattern.MonthOfYear };
				return "Recurs each year on the " + Convert.ToString(RecurrencePattern.DayOfMonth) + ParseIntervalSuffix(RecurrencePattern.DayOfMonth) + " day of " + ParseMonth(RecurrencePattern.MonthOfYear) + ".";
			}
			else
			{
				rrule.Frequency = FrequencyType.Yearly;
				rrule.Interval = RecurrencePattern.Interval / 12;
				rrule.ByMonthDay = new List<int> { RecurrencePattern.DayOfMonth };
				rrule.ByMonth = new List<int> { RecurrencePattern.MonthOfYear };
				return "Recurs every " + Convert.ToString(RecurrencePattern.Interval / 12) + " years on the " + Convert.ToString(RecurrencePattern.DayOfMonth) + ParseIntervalSuffix(RecurrencePattern.DayOfMonth) + " day of " + ParseMonth(RecurrencePattern.MonthOfYear) + ".";
			}
		}

		private static string ParseYearlyNthPattern(Microsoft.Office.Interop.Outlook.RecurrencePattern RecurrencePattern, RecurrencePattern rrule)
		{
			// As in the monthly case, ByDay is set by the ParseDaysOfWeek call inside the returned
			// text. Instance 2, Sunday, MonthOfYear 3 gives BYSETPOS=2, BYDAY=SU, BYMONTH=3.
			if (RecurrencePattern.Interval == 12)
			{
				rrule.Frequency = FrequencyType.Yearly;
				rrule.Interval = RecurrencePattern.Interval / 12;
				rrule.BySetPosition = new List<int> { RecurrencePattern.Instance == 5 ? -1 : RecurrencePattern.Instance };
				rrule.ByMonth = new List<int> { RecurrencePattern.MonthOfYear };
				return "Recurs each year on the " + ParseInstance(RecurrencePattern.Instance) + " " + ParseDaysOfWeek(RecurrencePattern.DayOfWeekMask, rrule) + " of " + ParseMonth(RecurrencePattern.MonthOfYear) + ".";
			}
			else
			{
				rrule.Frequency = FrequencyType.Yearly;
				rrule.Interval = RecurrencePattern.Interval / 12;
				rrule.BySetPosition = new List<int> { RecurrencePattern.Instance == 5 ? -1 : RecurrencePattern.Instance };
				rrule.ByMonth = new List<int> { RecurrencePattern.MonthOfYear };
				return "Recurs every " + Convert.ToString(RecurrencePattern.Interval / 12) + " years on the " + ParseInstance(RecurrencePattern.Instance) + " " + ParseDaysOfWeek(RecurrencePattern.DayOfWeekMask, rrule) + " of " + ParseMonth(RecurrencePattern.MonthOfYear) + ".";
			}
		}

		private static string ParseMonth(int Month)
		{
			// Any value that is not 1 to 11, including out-of-range ones, falls to the default and
			// reads "December".
			switch (Month)
			{
				case 1:
					return "January";
				case 2:
					return "February";
				case 3:
					return "March";
				case 4:
					return "April";
				case 5:
					return "May";
				case 6:
					return "June";
				case 7:
					return "July";
				case 8:
					return "August";
				case 9:
					return "September";
				case 10:
					return "October";
				case 11:
					return "November";
				default:
					return "December";
			}
		}

		private static string ParseInstance(int Instance)
		{
			// Every value other than 1 to 4 reads "last", which matches the 5-to-minus-1 mapping
			// used for BySetPosition.
			switch (Instance)
			{
				case 1:
					return "first";
				case 2:
					return "second";
				case 3:
					return "third";
				case 4:
					return "fourth";
				default:
					return "last";
			}
		}

		private static string ParseIntervalSuffix(int Interval)
		{
			// Called with a day of month. Only 1, 2, 3, 21, 22, 23 and 31 are listed, so 11, 12
			// and 13 get "th" from the default.
			switch (Interval)
			{
				case 1:
				case 21:
				case 31:
					return "st";
				case 2:
				case 22:
					return "nd";
				case 3:
				case 23:
					return "rd";
				default:
					return "th";
			}
		}

		private static string ParseDaysOfWeek(Microsoft.Office.Interop.Outlook.OlDaysOfWeek DaysOfWeek, RecurrencePattern rrule)
		{
			string str = string.Empty;
			bool first = false;

			// Exact masks are tried first: Monday to Friday, all seven days, then Saturday plus
			// Sunday. Any other mask is decoded bit by bit in Sunday-first order.
			if (DaysOfWeek == (OlDaysOfWeek.olMonday | OlDaysOfWeek.olTuesday | OlDaysOfWeek.olWednesday | OlDaysOfWeek.olThursday | OlDaysOfWeek.olFriday))
			{
				rrule.ByDay = new List<WeekDay> { new WeekDay(DayOfWeek.Monday), new WeekDay(DayOfWeek.Tuesday), new WeekDay(DayOfWeek.Wednesday), new WeekDay(DayOfWeek.Thursday), new WeekDay(DayOfWeek.Friday) };
				str = "weekday";
				return str;
			}
			else if (DaysOfWeek == (OlDaysOfWeek.olMonday | OlDaysOfWeek.olTuesday | OlDaysOfWeek.olWednesday | OlDaysOfWeek.olThursday | OlDaysOfWeek.olFriday | OlDaysOfWeek.olSaturday | OlDaysOfWeek.olSunday))
			{
				rrule.ByDay = new List<WeekDay> { new WeekDay(DayOfWeek.Sunday), new WeekDay(DayOfWeek.Monday), new WeekDay(DayOfWeek.Tuesday), new WeekDay(DayOfWeek.Wednesday), new WeekDay(DayOfWeek.Thursday), new WeekDay(DayOfWeek.Friday), new WeekDay(DayOfWeek.Saturday) };
				str = "day";
				return str;
			}
			else if (DaysOfWeek == (OlDaysOfWeek.olSaturday | OlDaysOfWeek.olSunday))
			{
				rrule.ByDay = new List<WeekDay> { new WeekDay(DayOfWeek.Sunday), new WeekDay(DayOfWeek.Saturday) };
				str = "weekend day";
				return str;
			}
			else
			{
				// first marks that a name has already been written, so ", " goes before each later
				// one. Monday with Wednesday gives "Monday, Wednesday" and ByDay MO, WE. An empty
				// mask gives an empty list and an empty string.
				List<WeekDay> weekdays = new List<WeekDay>();
				if ((DaysOfWeek & OlDaysOfWeek.olSunday) == OlDaysOfWeek.olSunday)
				{
					WeekDay temp = new WeekDay();
					temp.DayOfWeek = DayOfWeek.Sunday;
					weekdays.Add(temp);
					str = "Sunday";
					first = true;
				}
				if ((DaysOfWeek & OlDaysOfWeek.olMonday) == OlDaysOfWeek.olMonday)
				{
					WeekDay temp = new WeekDay();
					temp.DayOfWeek = DayOfWeek.Monday;
					weekdays.Add(temp);
					if (first) { str = str + ", "; }
					str = str + "Monday";
					first = true;
				}
				if ((DaysOfWeek & OlDaysOfWeek.olTuesday) == OlDaysOfWeek.olTuesday)
				{
					WeekDay temp = new WeekDay();
					temp.DayOfWeek = DayOfWeek.Tuesday;
					weekdays.Add(temp);
					if (first) { str = str + ", "; }
					str = str + "Tuesday";
					first = true;
				}
				if ((DaysOfWeek & OlDaysOfWeek.olWednesday) == OlDaysOfWeek.olWednesday)
				{
					WeekDay temp = new WeekDay();
					temp.DayOfWeek = DayOfWeek.Wednesday;
					weekdays.Add(temp);
					if (first) { str = str + ", "; }
					str = str + "Wednesday";
					first = true;
				}
				if ((DaysOfWeek & OlDaysOfWeek.olThursday) == OlDaysOfWeek.olThursday)
				{
					WeekDay temp = new WeekDay();
					temp.DayOfWeek = DayOfWeek.Thursday;
					weekdays.Add(temp);
					if (first) { str = str + ", "; }
					str = str + "Thursday";
					first = true;
				}
				if ((DaysOfWeek & OlDaysOfWeek.olFriday) == OlDaysOfWeek.olFriday)
				{
					WeekDay temp = new WeekDay();
					temp.DayOfWeek = DayOfWeek.Friday;
					weekdays.Add(temp);
					if (first) { str = str + ", "; }
					str = str + "Friday";
					first = true;
				}
				if ((DaysOfWeek & OlDaysOfWeek.olSaturday) == OlDaysOfWeek.olSaturday)
				{
					WeekDay temp = new WeekDay();
					temp.DayOfWeek = DayOfWeek.Saturday;
					weekdays.Add(temp);
					if (first) { str = str + ", "; }
					str = str + "Saturday";
					first = true;
				}
				rrule.ByDay = weekdays;
			}
			return str;
		}

		private static string Count(Microsoft.Office.Interop.Outlook.RecurrencePattern RecurrencePattern, RecurrencePattern rrule)
		{
			// With no end date, rrule.Count stays unset. The braced block after the if is not an
			// else; it runs only because the if did not return, and it sets COUNT to Outlook's
			// Occurrences.
			if (RecurrencePattern.NoEndDate == true) { return "(repeats indefinitely)"; }
			{
				rrule.Count = RecurrencePattern.Occurrences;
				return "(repeats count " + Convert.ToString(RecurrencePattern.Occurrences) + ")";
			}
		}
	}

	#endregion Ical as modified for siemens.NorsaRio namespace
}
