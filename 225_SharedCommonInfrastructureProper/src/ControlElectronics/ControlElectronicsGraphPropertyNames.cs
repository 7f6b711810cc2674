/*
 * Property names for control electronics. Its Name has the same value as
 * CommonGraphPropertyNames.Name, so the two constants address one key.
 */
namespace Shared.Common.Infrastructure.PropertyNames.ControlElectronics;

public static class ControlElectronicsGraphPropertyNames
{
    public const string Name = "Name";
    public const string CpuOrderNumber = "CpuOrderNumber";
    public const string CmcExportIncludeOrderNumbers = "CmcExportIncludeOrderNumbers";
}
