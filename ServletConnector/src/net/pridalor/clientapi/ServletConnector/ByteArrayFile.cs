/*
 * Pairs raw file bytes with a file name; both properties are assigned only by the constructor and
 * cannot be reassigned from outside.
 */
namespace ServletConnector.net.pridalor.clientapi.ServletConnector
{
  public class ByteArrayFile
  {
    public byte[] Data { get; private set; }
    public string FileName { get; private set; }

    public ByteArrayFile(byte[] data, string fileName)
    {
      Data = data;
      FileName = fileName;
    }
  }
}
