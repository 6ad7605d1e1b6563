// Stand-in for the Lync client model (Microsoft.Lync.Model): the faults of reaching the client.
namespace Microsoft.Lync.Model
{
  using System;

  public class LyncClientException : Exception
  {
    public LyncClientException(string sMessage)
      : base(sMessage)
    {
    }
  }

  public class ClientNotFoundException : LyncClientException
  {
    public ClientNotFoundException(string sMessage)
      : base(sMessage)
    {
    }
  }

  public class NotStartedByUserException : LyncClientException
  {
    public NotStartedByUserException(string sMessage)
      : base(sMessage)
    {
    }
  }
}
