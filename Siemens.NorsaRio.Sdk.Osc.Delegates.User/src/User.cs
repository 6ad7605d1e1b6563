/*
 * Holds a user's id and display name, fixed at construction, and renders both as a one-line
 * tag-like string ending in a newline.
 */
namespace Siemens.NorsaRio.Sdk.Osc.Delegates.User
{
    public class User
    {
        private string userIdField;

        private string displayNameField;

        public User(string userId, string displayName)
        {
            userIdField = userId;
            displayNameField = displayName;
        }

        public string getId()
        {
            return userIdField;
        }

        public string getDisplayName()
        {
            return displayNameField;
        }

        public override string ToString()
        {
            // A null id or display name adds nothing to the text, because C# string concatenation
            // treats null as empty.
            return "<User UserId=\"" + userIdField + "\"" + " DisplayName=\"" + displayNameField + "\"" + " /User>\n";
        }
    }
}
