/*
 * Defines the exception types that conference code throws when a conference is not found, or when
 * creating, joining or updating one fails. CreateConferenceException and JoinConferenceException
 * both derive from the lower-case createConferenceException, so catching that base type handles
 * both. ConferenceNotFoundException and UpdateConferenceException derive straight from Exception
 * and pass through such a catch.
 */
using System;

namespace Siemens.NorsaRio.Office.Conference
{
    /// <summary>
    /// a requested conference was not found
    /// </summary>
    public class ConferenceNotFoundException : Exception
    {
        public ConferenceNotFoundException() : base() { }
        public ConferenceNotFoundException(String msg) : base(msg) { }
    }

    #region CreateConferenceException
    public class createConferenceException : Exception
    {
        public createConferenceException() : base() { }
        public createConferenceException(String msg) : base(msg) { }
        /// <summary>
        /// Keeps the causing exception as InnerException so the original failure survives being
        /// wrapped.
        /// </summary>
        public createConferenceException(String msg, Exception innerException) : base(msg, innerException) { }
    }

    public class CreateConferenceException : createConferenceException
    {
        public CreateConferenceException() : base() { }
        public CreateConferenceException(String msg) : base(msg) { }
        public CreateConferenceException(String msg, Exception innerException) : base(msg, innerException) { }
    }

    /// <summary>
    /// Unlike the creation types, this one has no overload that takes an inner exception.
    /// </summary>
    public class JoinConferenceException : createConferenceException
    {
        public JoinConferenceException() : base() { }
        public JoinConferenceException(String msg) : base(msg) { }
    }
    #endregion

    #region UpdateConferenceException
    public class UpdateConferenceException : Exception
    {
        public UpdateConferenceException() : base() { }
        public UpdateConferenceException(String msg) : base(msg) { }
    }
    #endregion
}
