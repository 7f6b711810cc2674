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

    MaxEncoderCounts GetMaxEncoderCount(string orderNumber, string shortOptions);

    ControlUnitData GetDefaultControlUnit();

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
