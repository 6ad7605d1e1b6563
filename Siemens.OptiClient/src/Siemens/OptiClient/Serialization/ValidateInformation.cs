namespace Siemens.OptiClient.Serialization
{
  using System.Collections.Generic;

  /// <summary>
  /// What the option pages found wrong before their changes are taken; the dialog shows it and
  /// keeps the pages open.
  /// </summary>
  public class ValidateInformation
  {
    public void AddErrorMessage(string sText)
    {
      m_texts.Add(sText);
    }

    public bool Valid
    {
      get { return m_texts.Count == 0; }
    }

    public string[] Texts
    {
      get { return m_texts.ToArray(); }
    }

    private readonly List<string> m_texts = new List<string>();
  }
}
