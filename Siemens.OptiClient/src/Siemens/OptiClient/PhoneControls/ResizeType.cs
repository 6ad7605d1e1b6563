namespace Siemens.OptiClient.PhoneControls
{
  /// <summary>
  /// How much room the contact search wants after a search or a selection.
  /// </summary>
  public enum ResizeType
  {
    GreaterHeightMinimum,
    GreaterHeight,
    LesserHeight
  }
}
