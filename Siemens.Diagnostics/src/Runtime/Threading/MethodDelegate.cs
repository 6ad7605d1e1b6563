namespace Siemens.Runtime.Threading
{
  /// <summary>
  /// A task without arguments, run by a StartDelegateThread.
  /// </summary>
  public delegate void MethodDelegate();
}
