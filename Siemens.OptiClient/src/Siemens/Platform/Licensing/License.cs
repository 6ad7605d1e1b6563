namespace Siemens.Platform.Licensing
{
  using System;

  /// <summary>
  /// The answer to a feature's licence request: the level and state granted and, when refused,
  /// why.
  /// </summary>
  public class License
  {
    public License(string sFeatureId, DateTime expireDate, LicenseLevel eLevel, LicenseState eState)
    {
      FeatureId = sFeatureId;
      ExpireDate = expireDate;
      Level = eLevel;
      State = eState;
    }

    public string FeatureId { get; private set; }

    public DateTime ExpireDate { get; private set; }

    public LicenseLevel Level { get; private set; }

    public LicenseState State { get; private set; }

    public LicenseError Error { get; set; }

    public override string ToString()
    {
      return FeatureId + ": " + State.ToString() + " (" + Level.ToString() + ")" + (Error != null ? " " + Error.Text : "");
    }
  }
}
