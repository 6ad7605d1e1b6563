/*
 * Bundles a caller context object and an int timeout for a request. Each constructor sets any
 * subset of the two, and an unset field keeps its default of null or zero.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Communication.Request
{
    public class RequestParams
    {
        /// <summary>
        /// Never inspected here; it is stored and returned exactly as given, so any object, or
        /// null, is accepted.
        /// </summary>
        private object context;

        /// <summary>
        /// No range check is applied, so zero or negative values are stored unchanged.
        /// </summary>
        private int timeout;

        public RequestParams()
        {
        }

        public RequestParams(object context)
        {
            this.context = context;
        }

        public RequestParams(int timeout)
        {
            this.timeout = timeout;
        }
        public RequestParams(object context, int timeout)
        {
            this.context = context;
            this.timeout = timeout;
        }

        public virtual void setContext(object context)
        {
            this.context = context;
        }

        public virtual object getContext()
        {
            return context;
        }

        public virtual void setTimeout(int timeout)
        {
            this.timeout = timeout;
        }

        public virtual int getTimeout()
        {
            return this.timeout;
        }
    }
}
