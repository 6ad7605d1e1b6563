#region Using directives


#endregion


namespace Siemens.OptiClient.UserPreferencesService
{
    // Types

    #region KeyValuePair

    /// <summary>
    /// Key-value pair.
    /// </summary>
    /// <since>10.50.04048</since>
    public class KeyValuePair
    {
        #region Fields

        /// <summary>
        /// Holds the key exactly as assigned; null is never checked or replaced here.
        /// </summary>
        private string m_sKey;
        /// <summary>
        /// The array reference is stored as given, not copied, so later changes to the caller's
        /// array are seen through Values.
        /// </summary>
        private string[] m_asValues;

        #endregion


        #region Public interface

        #region Properties

        /// <summary>
        /// Gets and sets the key.
        /// </summary>
        /// <since>10.50.04048</since>        
        public string Key
        {
            get
            {
                return m_sKey;
            }
            set
            {
                m_sKey = value;
            }
        }

        /// <summary>
        /// Gets and sets the values.
        /// </summary>
        /// <since>10.50.04048</since>
        public string[] Values
        {
            get
            {
                // Returns the stored reference itself; may be null if never set.
                return m_asValues;
            }
            set
            {
                m_asValues = value;
            }
        }

        #endregion

        #endregion
    }

    #endregion
}
