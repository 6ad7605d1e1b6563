// Stand-in for the Lync client model (Microsoft.Lync.Model): what its events tell.
namespace Microsoft.Lync.Model
{
  using System;
  using System.Collections.Generic;

  public class ClientStateChangedEventArgs : EventArgs
  {
    internal ClientStateChangedEventArgs(ClientState eOldState, ClientState eNewState)
    {
      OldState = eOldState;
      NewState = eNewState;
    }

    public ClientState OldState { get; private set; }

    public ClientState NewState { get; private set; }
  }

  public class ContactInformationChangedEventArgs : EventArgs
  {
    internal ContactInformationChangedEventArgs(IEnumerable<ContactInformationType> changed)
    {
      ChangedContactInformation = new List<ContactInformationType>(changed);
    }

    public ICollection<ContactInformationType> ChangedContactInformation { get; private set; }
  }
}
