namespace Cyravex.Base.SelectionTool.Message
{
  /// <summary>
  /// Selects what a print request produces.
  /// </summary>
  public enum PrintMode
  {
    Print,
    PdfExport,
    PrintOrderList
  }
}
