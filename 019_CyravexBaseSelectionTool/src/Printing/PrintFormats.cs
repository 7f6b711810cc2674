namespace Cyravex.Base.SelectionTool.Printing
{
  /// <summary>
  /// Output targets for printing.
  /// </summary>
  public enum PrintFormats
  {
    Pdf,
    PdfStream,
    Printer,
    Xps,
    Docx,
  }
}
