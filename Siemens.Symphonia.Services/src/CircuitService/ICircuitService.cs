namespace Siemens.Symphonia.Services.CircuitService
{
    /// <summary>
    /// Conversations through the Circuit collaboration service.
    /// </summary>
    public interface ICircuitService
    {
        bool StartConversation(string sImAddress);
    }
}
