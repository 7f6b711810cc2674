namespace Cyravex.Base.SelectionTool.Message
{
  /// <summary>
  /// Selects what a print request produces.
  /// </summary>
  public enum PrintMode
  {
    Print,
    PdfExport,
    PrintOrderList,

    // Members that 016 uses (another version of this enum); added after the existing ones.
    OrderList,
    Project,
    SaveFile
}
}
