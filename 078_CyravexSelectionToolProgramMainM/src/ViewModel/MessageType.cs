namespace Cyravex.SelectionTool.Program.MainMenuBar.ViewModel
{
  /// <summary>
  /// The type of the message
  /// </summary>
  public enum MessageType
  {
    Info,
    Warning,
    Error
  }
}
