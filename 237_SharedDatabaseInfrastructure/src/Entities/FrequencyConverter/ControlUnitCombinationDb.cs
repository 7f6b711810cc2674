/*
 * Pairs a CuCpuDependantDataDb, by CcddId, with a TerminalModuleDb, by TerminalModuleName, and
 * stores separate maximum counts for setups with and without combi.
 */
namespace Shared.Database.Infrastructure.Entities.FrequencyConverter;

public class ControlUnitCombinationDb
{
    public int CcddId { get; set; }

    public CuCpuDependantDataDb CuCpuDependantData { get; set; }

    public string TerminalModuleName { get; set; }

    public TerminalModuleDb TerminalModule { get; set; }
    public int MaxAmountWithCombi { get; set; }
    public int MaxAmountWithoutCombi { get; set; }
}
