/*
 * Pairs an ExternalIdentifierDTO with a ServiceResultArgs. It has no exception constructor, so
 * failures are built with the flag constructor and leave ExternalIdentifierDto null.
 */
using Siemens.Symphonia.Services.UserWebService;

namespace Siemens.Symphonia.Services.UserService
{
    public class ExternalIdentifierDtoResultArgs : ServiceResultArgs
    {
        private ExternalIdentifierDTO m_Identifier;

        public ExternalIdentifierDtoResultArgs(ExternalIdentifierDTO identifier) :
            base(true)
        {
            m_Identifier = identifier;
        }

        public ExternalIdentifierDtoResultArgs(bool successful) :
            base(successful)
        {
        }

        public ExternalIdentifierDTO ExternalIdentifierDto
        {
            get { return m_Identifier; }
        }
    }
}
