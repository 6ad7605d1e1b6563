// Stand-in for the Lync client model (Microsoft.Lync.Model): the fault of an operation the client refused.
namespace Microsoft.Lync.Model
{
  public class OperationException : LyncClientException
  {
    public OperationException(string sMessage)
      : base(sMessage)
    {
    }
  }
}
