namespace Shared.DCLink.Infrastructure.Adapter.Interfaces;

/// <summary>
/// Read access to a DC link (the group of line, motor, braking and control supply modules sharing one DC bus).
/// Holds the members its callers so far use; the callers of the DC link plug-in add theirs as they are built.
/// </summary>
public interface IReadOnlyDCLink : Shared.Common.Infrastructure.Commons.NewAdapterGeneration.IReadOnlyIdentifiable
{
    string Id { get; }
    string ParentId { get; }
    string Name { get; }
    IReadOnlyControlSupplyModuleGroup? GetControlSupplyModuleGroup();
    IEnumerable<string> GetAssignedAxes();
    Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule.IReadOnlyLineModule? GetLineModuleById(string deviceId);
    bool CheckLineModuleDeviceExistence(string deviceId);
    Shared.Common.Infrastructure.Commons.ValidationState GetValidationStateForDcLinkPowerSuitability();
    IEnumerable<Shared.Converter.Infrastructure.Adapter.Interfaces.LineModule.ILineModule> GetLineModules();
    Shared.Common.DomainModel.Commons.Enums.AxisDriveType? GetDCLinkType();
    double? GetArrangementMaxWidth();
    double? GetArrangementMaxHeight();
    double? GetArrangementMaxDepth();
    IEnumerable<Shared.Axis.Infrastructure.Adapter.Interfaces.IAxis> GetAxes();
    IReadOnlyDictionary<string, Shared.DCLink.DomainModel.DcLink24V.TerminalAdapterPosition> GetTerminalAdapters();
    List<IBrakingModule> GetBrakingModules();
    IEnumerable<Shared.DCLink.DomainModel.Arrangement.Clearance> GetClearances();
    IEnumerable<ICapacitorModule> GetCapacitorModules();
    string GetProjectPath();
    Shared.DCLink.DomainModel.CalculatedPowerValues? GetDcLinkPowerSuitabilityValues();
    Shared.DCLink.DomainModel.CalculatedTotalCapacitanceValues GetCalculatedTotalCapacitanceValues();
    Dictionary<string, double> GetDeviceCapacitancesByAxis();
    Shared.Common.DomainModel.Commons.Enums.ValidationResult GetValidationResultForDcLinkPowerSuitability();
    IEnumerable<Shared.Common.DomainModel.Commons.Enums.TypeOfConstruction> GetAssignedAxesConstructions();
    Shared.DCLink.DomainModel.DcLink24V.ArticleData[] GetVsmArticleDataFromDcLink24V();
    Shared.DCLink.DomainModel.DcLink24V.ArticleData[] GetAimArticleDataFromDcLink24V();
    IEnumerable<Shared.DCLink.DomainModel.DcLink24V.ConsumerGroup> Get24VConsumerGroups();
    Shared.Common.DomainModel.Commons.Enums.StandardSupplySystem GetDCLinkSupplySystem();
    bool? GetDCLinkFluctuationEnabled();
    double? GetDCLinkCalculatedMinUndervoltage();
    double? GetDCLinkLineVoltage();
    double? GetDCLinkVoltage();
    Shared.Common.DomainModel.Commons.Enums.LineModule GetDCLinkLineModuleType();
    Shared.Converter.DomainModel.Common.Enums.CoolingMethod GetCoolingMethod();
    Shared.Common.DomainModel.Commons.AmbientConditions? GetDCLinkAmbientConditions();
    Shared.Common.DomainModel.Commons.Enums.ProductCertificates? GetDCLinkCertificates();
    string GetDCLinkFrameSize();
    int GetDCLinkLogicalGroup();
    IReadOnlyList<IReadOnlyList<Shared.DCLink.DomainModel.Arrangement.ArrangementItem>> GetArrangement();
}
