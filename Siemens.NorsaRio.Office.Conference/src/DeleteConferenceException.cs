using System;

namespace Siemens.NorsaRio.Office.Conference
{
    /// <summary>
    /// the conference of a cancelled meeting could not be deleted
    /// </summary>
    public class DeleteConferenceException : Exception
    {
        public DeleteConferenceException(String msg) : base(msg) { }
    }
}
