namespace Siemens.NorsaRio.Office.Common
{
    /// <summary>
    /// Whose calendar an appointment is in and who organised it (AddinUtil.GetAppointmentOwnershipCode).
    /// The conference add-in names the same cases by role, so each of its names stands for one of them.
    /// </summary>
    public enum AppointmentOwnershipCode
    {
        Invalid = 0,
        /// <summary>my calendar, I organised it</summary>
        MyCalendarICreated = 1,
        /// <summary>my calendar, somebody else invited me</summary>
        MyCalendarMeInvited = 2,
        /// <summary>the boss's calendar, I (the delegate) organised it</summary>
        BossCalendarICreated = 3,
        /// <summary>the boss's calendar, the boss organised it</summary>
        BossCalendarBossCreated = 4,
        /// <summary>the boss's calendar, somebody else invited the boss</summary>
        BossCalendarBossInvited = 5,

        OWNED = MyCalendarICreated,
        ForInvitation = MyCalendarMeInvited,
        SHARED_DELEGATE = BossCalendarICreated,
        SHARED_BOSS = BossCalendarBossCreated,
        SHARED_READONLY = BossCalendarBossInvited
    }
}
