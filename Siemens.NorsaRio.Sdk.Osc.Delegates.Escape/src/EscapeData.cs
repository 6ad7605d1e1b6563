using System;
using System.Text;

using Siemens.NorsaRio.Sdk.Osc.Delegates.Common;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.Escape
{

    /// <summary>
    /// This class defines methods to get escape data.
    /// </summary>
    public class EscapeData
    {
        private int feature;

        private String reason;

        private Property[] properties;

        /// <summary>
        /// Constructs this object.
        /// </summary>
        /// <param name="feature">Feature number.</param>
        /// <param name="reason">Reason for the escape.</param>
        /// <param name="properties">Array of additional properties for the escape.</param>
        public EscapeData(int feature, String reason, Property[] properties)
        {
            this.feature = feature;
            this.reason = reason;
            // Keeps the caller's array itself rather than a copy, so later changes to its elements
            // show through here and through getProperties.
            this.properties = properties;
        }

        /// <summary>
        /// This method return the feature number
        /// </summary>
        /// <returns>Feature number.</returns>
        public int getFeature()
        {
            return feature;
        }

        /// <summary>
        /// This method return the reason behind the call.
        /// </summary>
        /// <returns>Reason for the escape.</returns>
        public String getReason()
        {
            return reason;
        }

        /// <summary>
        /// This method returns an array of properties set by the user.
        /// </summary>
        /// <returns>Array of additional properties for the escape.</returns>
        public Property[] getProperties()
        {
            return properties;
        }

        /// <summary>
        /// Return the user friendly info of EscapeData object. For debugging process.
        /// </summary>
        /// <returns>Escape Data Info.</returns>
        public override String ToString()
        {
            int i, size;
            StringBuilder info = new StringBuilder();

            info.Append("\n<EscapeData>\n");

            info.Append("<Feature>\n");
            info.Append(feature);
            info.Append("</Feature>\n");

            info.Append("<Reason>\n");
            // A null reason appends nothing, leaving an empty Reason element.
            info.Append(reason);
            info.Append("</Reason>\n");

            info.Append("<Properties>");
            // A null array prints as NULL, while an empty array leaves the Properties element
            // empty, so the two cases stay distinguishable.
            if (properties != null)
            {
                size = properties.Length;
                for (i = 0; i < (size); i++)
                {
                    info.Append(properties[i].ToString());
                    // The separator goes only between items, so two properties give "a, b" with no
                    // trailing comma.
                    if (i < ((size) - 1))
                    {
                        info.Append(", ");
                    }
                }
            }
            else
            {
                info.Append("NULL");
            }
            info.Append("</Properties>\n");
            info.Append("</EscapeData>\n");

            return info.ToString();
        }
    }
}
