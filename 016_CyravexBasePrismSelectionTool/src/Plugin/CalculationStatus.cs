/*
 * Calculation status values Busy, Done and Error; Busy is the default 0, so a status that was
 * never set reads as Busy.
 */
namespace Cyravex.Base.Prism.SelectionTool.Plugin
{
    public enum CalculationStatus
    {
        Busy,
        Done,
        Error
    }
}
