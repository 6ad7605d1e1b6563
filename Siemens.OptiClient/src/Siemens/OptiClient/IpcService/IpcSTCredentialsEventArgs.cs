namespace Siemens.OptiClient.IpcService
{
  using System;

  /// <summary>
  /// A request for the web conferencing server's credentials; whoever has them fills them in and
  /// sets areValid.
  /// </summary>
  public class IpcSTCredentialsEventArgs : EventArgs
  {
    public bool areValid { get; set; }

    public string UserName { get; set; }

    public string UserPassword { get; set; }

    public string ServerName { get; set; }
  }
}
