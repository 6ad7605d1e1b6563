namespace Siemens.Runtime
{
  using System;
  using System.Security.Cryptography;
  using System.Text;

  /// <summary>
  /// Keeps secrets the client stores (e.g. the server password) readable only by the user who
  /// stored them (the system's data protection for the current user); the text form is base64.
  /// </summary>
  public static class StringCipher
  {
    public static string Encrypt(string sText)
    {
      byte[] protectedBytes = ProtectedData.Protect(Encoding.UTF8.GetBytes(sText ?? string.Empty), null, DataProtectionScope.CurrentUser);
      return System.Convert.ToBase64String(protectedBytes);
    }

    /// <summary>
    /// The text Encrypt was given (nothing for nothing); throws when sCipher is not Encrypt's
    /// answer for this user.
    /// </summary>
    public static string Decrypt(string sCipher)
    {
      if (string.IsNullOrEmpty(sCipher))
        return string.Empty;
      byte[] plainBytes = ProtectedData.Unprotect(System.Convert.FromBase64String(sCipher), null, DataProtectionScope.CurrentUser);
      return Encoding.UTF8.GetString(plainBytes);
    }

    /// <summary>
    /// A setting an administrator stored protected for the machine; a value that is not protected
    /// is taken as it is.
    /// </summary>
    public static string Unprotect(string sValue)
    {
      try
      {
        byte[] plainBytes = ProtectedData.Unprotect(System.Convert.FromBase64String(sValue), null, DataProtectionScope.LocalMachine);
        return Encoding.UTF8.GetString(plainBytes);
      }
      catch (FormatException)
      {
        return sValue;
      }
      catch (CryptographicException)
      {
        return sValue;
      }
    }
  }
}
