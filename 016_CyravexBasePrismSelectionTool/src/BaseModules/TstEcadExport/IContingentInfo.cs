/*
 * Read-only quota snapshot: per-month and per-hour counts, with limited and exceeded flags.
 */
namespace Cyravex.Base.Prism.SelectionTool.BaseModules.TstEcadExport;

public interface IContingentInfo
{
    int PerMonth { get; }
    int PerHour { get; }
    bool Limited { get; }
    bool Exceeded { get; }
}
