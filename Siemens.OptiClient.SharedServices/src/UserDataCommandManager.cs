#define TRACE
using Siemens.OptiClient.Common.Commands;

namespace Siemens.OptiClient.SharedServices
{
    /// <summary>
    /// This class implements a manager class for user data commands.
    /// </summary>
    internal class UserDataCommandManager : CommandManager
    {
        internal UserDataCommandManager() : base("UserData", "UserData")
        {
        }

        internal void Add(Command command)
        {
            base.Add(command);
        }

        internal void Remove(Command command)
        {
            base.Remove(command);
        }
    }
}
