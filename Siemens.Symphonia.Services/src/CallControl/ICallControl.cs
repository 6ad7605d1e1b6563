namespace Siemens.Symphonia.Services.CallControl
{
    /// <summary>
    /// Call control of the own devices: the parts start calls through it.
    /// </summary>
    public interface ICallControl
    {
        void MakeCall(string[] calledNumbers, string title, bool addLineOut = false);
    }
}
