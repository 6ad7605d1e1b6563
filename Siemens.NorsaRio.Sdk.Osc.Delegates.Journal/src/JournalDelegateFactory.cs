/*
 * Static access point that gets the JournalDelegate from AbstractDelegateFactory by interface type
 * and casts it; the private constructor keeps the class from being instantiated.
 */
using Siemens.NorsaRio.Sdk.Osc.Common;
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Journal
{
    public class JournalDelegateFactory
    {
        #region Public Methods

        public static JournalDelegate getInstance()
        {
            return (JournalDelegate)AbstractDelegateFactory.getInstance(typeof(JournalDelegate));
        }

        #endregion Public Methods

        #region Private Constructors

        private JournalDelegateFactory()
        {
        }

        #endregion Private Constructors
    }
}
