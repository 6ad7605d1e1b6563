#region

#endregion

namespace Siemens.Symphonia.Services
{
    #region

    using System;

    #endregion

    /// <summary>
    /// Result of subscribe with return of subscriptionId
    /// </summary>
    public class SubscribeResultArgs : ServiceResultArgs
    {
        /// <summary>
        /// SubscriptionId
        /// </summary>
        private string m_sSubscriptionId = "";

        /// <summary>
        /// Res of subscribe with subscriptionId
        /// </summary>
        /// <param name="SubscriptionId">The SubscriptionId</param>
        public SubscribeResultArgs(string SubscriptionId)
            : base(true)
        {
            // A result built from an id is always successful, even when the id is null or empty.
            this.m_sSubscriptionId = SubscriptionId;
        }

        /// <summary>
        /// Result of subscribe
        /// </summary>
        /// <param name="Successful">Whether the subscribe succeeded</param>
        public SubscribeResultArgs(bool Successful) : base(Successful)
        {

        }

        /// <summary>
        /// Result of subscribe
        /// </summary>
        /// <param name="ex">The exception</param>
        public SubscribeResultArgs(Exception ex)
            : base(ex)
        {

        }

        /// <summary>
        /// Returns the SubscriptionId
        /// </summary>
        public string SubscriptionId
        {
            // Empty string when the result was built from a flag or exception, so it is never null
            // except when a null id is passed in.
            get { return this.m_sSubscriptionId; }
        }

    }
}
