namespace Desktop.Common.UI.Controls.TranslatedText
{
  /// <summary>
  /// Wrap text to display an fixed result
  /// </summary>
  public class ConstantParameter : TextParameter
  {
  }
}
