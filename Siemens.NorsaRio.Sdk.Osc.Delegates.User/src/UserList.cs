/*
 * Holds one page of users with the index, count and max result that describe it, and renders the
 * whole page as a nested tag-like string.
 */
using System.Text;

namespace Siemens.NorsaRio.Sdk.Osc.Delegates.User
{
    public class UserList
    {
        private User[] users;

        private int count;

        private int index;

        private int maxResult;

        /// <summary>
        /// Arguments arrive in the order users, index, count, maxResult. Nothing checks that count
        /// matches users.Length.
        /// </summary>
        public UserList(User[] users, int index, int count, int maxResult)
        {
            this.users = users;
            this.maxResult = maxResult;
            this.index = index;
            this.count = count;
        }

        public User[] getUsers()
        {
            return users;
        }

        public int getIndex()
        {
            return index;
        }

        public int getMaxResult()
        {
            return maxResult;
        }

        public int getCount()
        {
            return count;
        }

        public override string ToString()
        {
            StringBuilder stringBuilder = new StringBuilder();
            stringBuilder.Append("<UserList Users=\"");
            User[] array = users;
            // Each User's ToString ends in a newline, so two users make the Users attribute span
            // two lines. A null array or element throws NullReferenceException here.
            foreach (User user in array)
            {
                stringBuilder.Append(user.ToString());
            }

            stringBuilder.Append("\" Index=\"" + index.ToString() + "\"" + " Count=\"" + count.ToString() + "\"" + " Max. Result=\"" + maxResult.ToString() + "\" /UserList>\n");
            return stringBuilder.ToString();
        }
    }
}
