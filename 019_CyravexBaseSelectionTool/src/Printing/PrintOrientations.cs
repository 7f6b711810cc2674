/*
 * Enumerates the two page orientations: landscape and portrait.
 */
namespace Cyravex.Base.SelectionTool.Printing
{
  public enum PrintOrientations
  {
    Landscape,
    Portrait
  }
}
