namespace Siemens.Platform.Services
{
  using System;

  /// <summary>
  /// The errors and warnings the platform's services report; it tells when their number changes.
  /// </summary>
  public interface IServiceInfoManager
  {
    ServiceInfoItem[] Errors { get; }

    ServiceInfoItem[] Warnings { get; }

    event EventHandler ServiceInfoItemCountChanged;
  }
}
