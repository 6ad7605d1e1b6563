/*
 * Result arguments for a lookup of a single service. A failed lookup is built from the exception
 * and carries no service. A successful one is built from the service. ToString shows the service
 * URI on success and defers to the base text otherwise.
 */
#region Using Directives

using System;

#endregion

namespace Siemens.Symphonia.Services
{
    public class GetServiceResultArgs : ServiceResultArgs
    {
        private ServiceParameter m_service;
        public GetServiceResultArgs(Exception exception) : base(exception){            
            m_service = null;
        }
        /// <summary>
        /// The cast picks the exception-taking base constructor, so success here means being
        /// created without an exception.
        /// </summary>
        public GetServiceResultArgs(ServiceParameter service) : base((Exception)null){
            m_service = service;
        }        
        public ServiceParameter Service
        {
            get { return m_service; }
        }
        public override string ToString()
        {
            if (Successful)
            {
                // The service can still be null on success when null was passed as the service,
                // which gives "[no service]".
                if (m_service == null)
                {
                    return "[no service]";
                }
                else
                {
                    return "Uri = '" + m_service.URI + "'";
                }
            }
            else
            {
                return base.ToString();
            }
        }
    }
}
