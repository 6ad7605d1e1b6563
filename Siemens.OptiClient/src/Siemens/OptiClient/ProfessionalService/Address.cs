namespace Siemens.OptiClient.ProfessionalService
{
  /// <summary>
  /// An address of a user to find: its kind and its (international) value.
  /// </summary>
  public class Address
  {
    public enum AddressType
    {
      TEL,
      EMAIL,
      XMPP
    }

    public Address(AddressType eType, string sName)
    {
      m_eType = eType;
      m_sName = sName;
    }

    public AddressType getAddressType()
    {
      return m_eType;
    }

    public string getAddressName()
    {
      return m_sName;
    }

    private readonly AddressType m_eType;
    private readonly string m_sName;
  }
}
