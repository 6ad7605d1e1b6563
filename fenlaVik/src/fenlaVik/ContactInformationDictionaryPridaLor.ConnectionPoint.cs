namespace fenlaVik
{
    public partial class ContactInformationDictionaryPridaLor : ConnectionPointPridaLor
    {
    }
}
