using Shared.Common.DomainModel.Commons.Enums;
using Shared.Converter.DomainModel.FrequencyConverter;

namespace Shared.CE.DomainServices.Interfaces.Database;

/// <summary>
/// Database access for control electronics: control units, terminal modules, DRIVE-CLiQ hubs
/// (implemented by the database adapter ControlElectronicsDbAdapter).
/// </summary>
public interface IDBAdapterForControlElectronics
{
    DriveCliqHubData GetDriveCliqHubData(string driveCliqHubName);

    /// <summary>The hub data of an order number (158's hubs controller and DQ order list read its description).</summary>
    DriveCliqHubData GetDriveCliqHubDataFromOrderNumber(string orderNumber);

    MaxEncoderCounts GetMaxEncoderCount(string orderNumber, string shortOptions);

    ControlUnitData GetDefaultControlUnit();

    /// <summary>The control unit of a generation (null without one; 191's control electronics adapter asks for it).</summary>
    ControlUnitData GetControlUnitDataByGeneration(ControlUnitGeneration generation);

    /// <summary>The control units that a CPU series takes (191's control electronics adapter lists them).</summary>
    IEnumerable<ControlUnitData> GetAvailableControlUnits(int seriesId);

    ControlUnitData GetControlUnitDataById(int controlUnitId);

    ControlUnitData[] GetControlUnitDataById(IEnumerable<int> controlUnitIds);

    ControlUnitCpuDependantData GetControlUnitCpuDependantData(int? seriesId, int controlUnitId);

    ControlUnitData GetControlUnitDataByCpu(int seriesId, int addOrder);

    CentralProcessingUnitData GetCentralProcessingUnitData(string orderNumber, string cncSoftware);

    bool IsSupportedCuConverterCombination(int cuInternalId, string converterOrderNumber, string converterShortOptions);

    TerminalModuleData GetTerminalModuleData(string terminalModuleName);

    TerminalModuleData GetTerminalModuleDataFromOrderNumber(string orderNumber);

    TerminalModuleData[] GetTerminalModulesByOrderNumber(IEnumerable<string> orderNumbers);

    IList<string> GetSupportedCPUsMLFB();

    IList<TerminalModule> GetNonCompatibleTerminalModules(string momoOrderNumber, string shortOptions);

    IEnumerable<ControlUnitCombinationData> GetSupportedTerminalModules(int? cpuSeriesId, int cuId);
}
