/*
 * Adds a full conference description to the common ServiceResultArgs status fields.
 */
using PridaLor.Connector.Dto;

namespace PridaLor.Connector.Dto
{
    public class ConferenceDtoResultArgs : ServiceResultArgs
    {
        public ConferenceDataDTO Dto { get; set; }
    }
}
