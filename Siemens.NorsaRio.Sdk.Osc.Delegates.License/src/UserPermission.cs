/*
 * Pairs one Feature with an allowed flag, both fixed at construction.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.License
{
    /// <summary>
    /// Whether one feature is allowed for the user.
    /// </summary>
    public class UserPermission
    {
        private Feature featureField;

        private bool allowedField;

        public UserPermission(Feature feature, bool allowed)
        {
            featureField = feature;
            allowedField = allowed;
        }

        public Feature getFeature()
        {
            return featureField;
        }

        public bool isAllowed()
        {
            return allowedField;
        }

        /// <summary>
        /// The enum and the bool print by name, e.g. &lt;UserPermission Feature="VIDEO"
        /// Allowed="True" /UserPermission&gt; followed by a newline.
        /// </summary>
        public override string ToString()
        {
            return "<UserPermission Feature=\"" + featureField.ToString() + "\" Allowed=\"" + allowedField.ToString() + "\" /UserPermission>\n";
        }
    }
}
