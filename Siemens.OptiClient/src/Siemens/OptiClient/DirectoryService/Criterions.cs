namespace Siemens.OptiClient.DirectoryService
{
  /// <summary>
  /// The fields a directory search can ask for.
  /// </summary>
  public enum Criterions
  {
    FirstName,
    LastName,
    Phone,
    NormalizedPhone,
    crPhoneNr,
    SymphoniaID,
    // the server user id, as the callers name it
    SymUserId = SymphoniaID,
    PridaLorUserId = SymphoniaID
  }
}
