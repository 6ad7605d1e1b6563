namespace fenlaVik
{
    public partial class ContactEndpointPridalor : ConnectionPointPridaLor
    {
    }
}
