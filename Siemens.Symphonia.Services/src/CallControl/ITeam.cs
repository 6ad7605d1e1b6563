namespace Siemens.Symphonia.Services.CallControl
{
    /// <summary>
    /// The team functions of call control (pick-up groups and their members).
    /// </summary>
    public interface ITeam
    {
    }
}
