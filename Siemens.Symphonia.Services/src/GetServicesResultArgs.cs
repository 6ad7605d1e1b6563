/*
 * Result arguments for a lookup that returns several services. They can be built as failed with no
 * data, as failed with an exception, or as successful with an array. ToString joins the service
 * URIs with semicolons when the result is successful.
 */
#region Using Directives

using System;
using System.Text;

#endregion

namespace Siemens.Symphonia.Services
{
    public class GetServicesResultArgs : ServiceResultArgs
    {
        public GetServicesResultArgs() : base(false)
        {
        }
        public GetServicesResultArgs(Exception exception) : base(exception)
        {
        }
        public GetServicesResultArgs(ServiceParameter[] aservices) : base(true)
        {
            m_aservices = aservices;
        }
        /// <summary>
        /// The field initializer runs before any constructor body, so the parameterless and
        /// exception constructors leave an empty array here, while the array constructor overwrites
        /// it.
        /// </summary>
        private ServiceParameter[] m_aservices = new ServiceParameter[0];
        public ServiceParameter[] Services
        {
            get { return m_aservices; }
        }
        public override string ToString()
        {
            if (Successful)
            {
                StringBuilder oStringBuilder = new StringBuilder();
                foreach(ServiceParameter oService in m_aservices)
                {
                    oStringBuilder.Append(oService.URI);
                    oStringBuilder.Append(";");
                }
                // Each URI is followed by ";", so the final separator is trimmed. For example,
                // URIs "a" and "b" give "a;b;" and then "a;b". An empty array leaves the builder
                // empty, and "[no services]" is shown instead.
                if (oStringBuilder.Length > 0)
                {
                    oStringBuilder.Remove(oStringBuilder.Length - 1, 1);
                }
                else
                {
                    oStringBuilder.Append("[no services]");
                }
                return oStringBuilder.ToString();
            }
            else
            {
                return base.ToString();
            }
        }
    }
}
