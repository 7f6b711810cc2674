/*
 * Declares the read-only view of an axis. It covers identity and parent, portfolio and load
 * distribution settings, attached devices, validation states and results, control modes, pulse
 * frequencies, and the axis's place in gantry, main-sub and group layouts. Most members are
 * getters that return read-only adapters or plain values, made nullable where a value may be
 * absent. Several methods build configuration context dictionaries for motors, linear motors,
 * gearboxes and drive systems, and some of these have a 4StartConfig variant that takes a product
 * data id.
 */
using Shared.Axis.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Axis;
using Shared.Common.DomainModel.Commons.Validation.ControlModeValidation;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Adapter.Interfaces.RampUp;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Common.Infrastructure.Commons.ProductAdapter;
using Shared.Converter.DomainModel.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;
using Siemens.Sizer.Significance;
using System.Collections.Generic;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Cable.Infrastructure.Adapter.Interfaces;

namespace Shared.Axis.Infrastructure.Adapter.Interfaces
{
  public interface IReadOnlyAxis : IReadOnlyNamedIdentifiable, IReadOnlyIdentifiable
  {
    /// <summary>
    /// The parent id is also returned by GetFullPathAndParentId, together with the path segments.
    /// </summary>
    string ParentId { get; }

    IReadOnlyPortfolioSettings GetPortfolioSettings();

    IReadOnlyLoadDistributionSettings GetLoadDistributionSettings();

    IReadOnlyLoadAdapter GetLoadAdapter();

    (string[] fullPath, string parentId) GetFullPathAndParentId();

    bool GetAxisIsFilteredInOverview();
    ValidationState GetMotorFreqConvCombinationValidationState();
    ValidationResult GetMotorFreqConvCombinationValidationResult();

    AxisType? GetAxisType();

    PortfolioSelectionData GetPortfolioSelectionData();

    string GetNotes();

    /// <summary>
    /// Context parameters come back as name-to-value dictionaries. Most 4StartConfig variants take
    /// the product data id and a converter series id; the linear variant takes a linear motor data
    /// id instead.
    /// </summary>
    Dictionary<string, object> GetMotorConfigContextParameters();
    Dictionary<string, object> GetMotorConfigContextParameters4StartConfig(MotorProductDataId motorDataId, int converterSeriesId);
    Dictionary<string, object> GetLinearMotorConfigContextParameters4StartConfig(LinearMotorProductDataId motorDataId, int converterSeriesId);
    Dictionary<string, object> GetLinearMotorConfigContextParameters();
    Dictionary<string, object> GetMotorConfigContextParameters4AdapterGearedMotor();
    Dictionary<string, object> GetMotorConfigContextParameters4AdapterGearedMotor4StartConfig(MotorProductDataId motorDataId, int converterSeriesId);
    Dictionary<string, object> GetGearboxConfigContextParameters4AdapterGearedMotor();
    Dictionary<string, object> GetGearboxConfigContextParameters4AdapterGearedMotor4StartConfig(MotorProductDataId motorDataId, int converterSeriesId);

    Dictionary<string, object> GetDriveSystemConverterConfigContextParameters();
    Dictionary<string, object> GetDriveSystemMotorConfigContextParameters();
    /// <summary>
    /// The drive system start-config variant takes only the motor data id. The motor-converter
    /// config combination result is returned as a list rather than as a ValidationResult.
    /// </summary>
    Dictionary<string, object> GetDriveSystemMotorConfigContextParameters4StartConfig(MotorProductDataId motorDataId); List<MotorConverterConfCombination> GetMotorConverterConfigCombinationValidationResult();
    ValidationState GetMotorConverterConfigCombinationValidationState();

    int GetSelectedFreqConvSeriesId();

    /// <summary>
    /// These checks classify the axis by supply system, drive system and motor technology, each as
    /// a plain bool.
    /// </summary>
    bool IsAxis4DriveSystem();
    bool IsAxis4LowVoltageSupplySystem();
    bool IsAxis4ExtraLowVoltageSupplySystem();
    bool IsAxis4ElvIntegrated();

    bool IsAxis4LinearMotor();

    bool IsAxisWithLinearTechnology();

    IReadOnlyMotorModule GetMotorModule();

    IReadOnlyConverter GetConverter();

    string GetAssignedControlUnitId();

    ControlMode GetSelectedControlMode();

    IEnumerable<ControlMode> GetSupportedControlModes();

    ControlModeValidationInfo GetControlModesValidationResult();

    ValidationState GetControlModesValidationState();

    bool? GetMainSubGearboxesIsDifferent();

    string GetAssignedDcLinkId();

    /// <summary>
    /// The combi slot type is nullable; the matching IsCombi check returns a plain bool.
    /// </summary>
    CombiSlotType? GetCombiSlotType();

    string GetCombiMotorModuleOrderNumber();

    string GetAssignedLineModuleId();

    bool IsCombi();

    string GetCmcTopoName();

    TypeOfConstruction GetMotorModuleTypeOfConstruction();

    ControlUnitGeneration GetCuGeneration();

    bool IsMotorSelected();

    ValidationState GetValidateMotorValidationState();

    string GetMotorId();
    DefaultVPM GetDefaultVPM();
    MotorTechnology GetMotorTechnology();
    bool IsConverterSelected();

    bool IsMotorModuleInternal();

    bool IsMotorModuleExpansion();

    MotorModuleInfo GetOriginalMotorModuleInfo();

    /// <summary>
    /// The selected pulse frequency is a nullable int and the actual one a nullable double.
    /// </summary>
    int? GetSelectedPulseFrequency();

    double? GetActualPulseFrequency();

    double? GetAdjustedRatedPowerForInternalMoMo();

    /// <summary>
    /// Entries in the sequence are themselves nullable, so a single available frequency may be
    /// null.
    /// </summary>
    IEnumerable<int?> GetAvailablePulseFrequencies();

    /// <summary>
    /// This validation result is nullable, unlike the one returned by
    /// GetMotorFreqConvCombinationValidationResult.
    /// </summary>
    ValidationResult? GetPulseFrequencyValidationResult();

    /// <summary>
    /// Combi pulse frequency limits and the combi series id are all nullable.
    /// </summary>
    double? GetCombiMaxPulseFrequency();

    double? GetCombiMinPulseFrequency();

    int? GetCombiSeriesId();

    string GetGroupPath();

    IEnumerable<string> GetGroupPathNames();

    IReadOnlyMotor GetMotor();
    IReadOnlyAlienMotor GetAlienMotor();
    IReadOnlyCable GetCable();
    /// <summary>
    /// Because this getter has a different name from IAxis.GetRampUpAdapter, both stay callable on
    /// an IAxis.
    /// </summary>
    IReadOnlyRampUpAdapter GetReadOnlyRampUpAdapter();
    IReadOnlyFrequencyConverter GetFrequencyConverter();

    /// <summary>
    /// Looks up an attached product by its ProductType.
    /// </summary>
    IReadOnlyProduct GetProduct(ProductType type);

    /// <summary>
    /// The gantry and main-sub partners each come as the other axis plus a nullable flag for
    /// whether this axis leads or is the main axis.
    /// </summary>
    IReadOnlyAxis GetOtherGantryAxis();
    bool? IsLeadingAxis();
    IReadOnlyAxis GetOtherMainSubAxis();
    bool? IsMainAxis();

    bool IsLoadDistributionAxis();

    ProductType GetConverterProductType();

    string GetMotorDeviceId();

    bool IsAxisWithAlienMotor();

    IRampUpLoadInfo GetRampUpLoadInfo();

    bool IsUnderMultiAxisGroup();

    AxisKind GetAxisKind();
  }
}
