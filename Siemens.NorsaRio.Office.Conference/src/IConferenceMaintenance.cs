namespace Siemens.NorsaRio.Office.Conference
{
    /// <summary>
    /// Keeps the server conferences of existing appointments in step with the calendar (deleting
    /// an appointment deletes its conference).
    /// </summary>
    interface IConferenceMaintenance
    {
        void searchAndAddOldAppointmentsWithPridaLorConference();

        void setConferenceManager(ConferenceManager cfgManager);
    }
}
