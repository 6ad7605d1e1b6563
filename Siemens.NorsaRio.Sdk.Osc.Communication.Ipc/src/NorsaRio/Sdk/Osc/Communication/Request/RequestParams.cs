namespace Siemens.NorsaRio.Sdk.Osc.Communication.Request
{


    /// <summary>
    /// Parameters for request operations. Currently only two parameters are supported:
    /// - a client-defined context object that can be provided on asynchronous
    /// requests and provided back to the client-defined callback
    /// - a timeout value that specifies for how much milliseconds the request should
    /// be waited for a reply at the latest
    /// </summary>
    public class RequestParams
    {
        // {{ member variables -------------------------

        private object context;

        private int timeout;

        // }} member variables -------------------------

        public RequestParams()
        {}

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

        // {{ getters/setters ---------------------------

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
            return timeout;
        }

        // }} getters/setters ---------------------------

    }
}
