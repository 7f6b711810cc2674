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

    // Members that 016 uses (another version of this enum); added after the existing ones.
    Csv,
    Html,
    Stream,
    Xlsx
}
}
