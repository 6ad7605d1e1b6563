/*
 * An exception that carries only a message; ErrorMessage returns the same text that was given to
 * the constructor.
 */
using System;

namespace Siemens.Symphonia.Services
{

  /// <summary>
  /// Zusammenfassung für ServiceNotFoundException.
  /// </summary>
  public class ServiceNotFoundException : Exception
  {
    public ServiceNotFoundException( string sMessage ) : base( sMessage )
    {
    }

    public string ErrorMessage
    {
      get
      {
        return( base.Message );
      }
    }
  }
}
