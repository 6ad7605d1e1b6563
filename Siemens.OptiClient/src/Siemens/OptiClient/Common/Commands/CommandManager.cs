namespace Siemens.OptiClient.Common.Commands
{
  using System.Collections.Generic;
  using System.Linq;

  /// <summary>
  /// A group of commands (e.g. the forwarding rules), ordered by their priority; a command is
  /// one by its id.
  /// </summary>
  public abstract class CommandManager
  {
    protected CommandManager(string sId, string sText)
    {
      Id = sId;
      Text = sText;
    }

    public string Id { get; private set; }

    public string Text { get; private set; }

    /// <summary>
    /// The commands by priority.
    /// </summary>
    public Command[] Commands
    {
      get
      {
        lock (m_commands)
        {
          return m_commands.OrderBy(command => command.Priority).ToArray();
        }
      }
    }

    /// <summary>
    /// The commands in the order they were added.
    /// </summary>
    public Command[] Items
    {
      get
      {
        lock (m_commands)
        {
          return m_commands.ToArray();
        }
      }
    }

    /// <summary>
    /// The commands by priority.
    /// </summary>
    public Command[] ItemsSorted
    {
      get { return Commands; }
    }

    /// <summary>
    /// The command with the id; null when there is none.
    /// </summary>
    public Command this[string sId]
    {
      get
      {
        lock (m_commands)
        {
          return m_commands.Find(c => c.Id == sId);
        }
      }
    }

    public bool ContainsKey(string sId)
    {
      return this[sId] != null;
    }

    /// <summary>
    /// Adds the command, in place of one with the same id.
    /// </summary>
    protected void Add(Command command)
    {
      lock (m_commands)
      {
        m_commands.RemoveAll(c => c.Id == command.Id);
        m_commands.Add(command);
      }
    }

    /// <summary>
    /// Removes the command with the command's id.
    /// </summary>
    protected void Remove(Command command)
    {
      lock (m_commands)
      {
        m_commands.RemoveAll(c => c.Id == command.Id);
      }
    }

    private readonly List<Command> m_commands = new List<Command>();
  }
}
