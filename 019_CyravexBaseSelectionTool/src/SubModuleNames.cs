/*
 * Holds the text keys of two settings sub-module headers: updates and price settings.
 */
namespace Cyravex.Base.SelectionTool
{
  public static class SubModuleNames
  {
    #region Constants

    public const string OptionsUpdates = "Settings.Headers.Update";
    public const string PriceSettings = "Settings.Headers.PriceSettings";
    #endregion // Constants
  }
}
