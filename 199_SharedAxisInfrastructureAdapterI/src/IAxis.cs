/*
 * Declares the writable view of an axis. It extends the read-only view with setters, delete
 * operations and factory methods for attached devices: motor, alien motor, drive system, frequency
 * converter and motor module. Several getters repeat IReadOnlyAxis getters with writable return
 * types, so code holding IAxis gets adapters it can change. Validation outcomes are kept as
 * separate state and result values; each has a set method, and most also have delete methods.
 * Operations named InTransaction, or taking a property container, work through a graph or
 * container the caller supplies.
 */
using Cyravex.Plugin;
using Shared.Axis.ApplicationServices.VS_ValidateControlModes;
using Shared.Axis.ApplicationServices.VS_ValidateMotorConverterConfigCombination;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.DomainModel.Commons.UpdateArticle;
using Shared.Common.DomainModel.Commons.Validation.ControlModeValidation;
using Shared.Common.Infrastructure.Adapter.Interfaces.RampUp;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.NewAdapterGeneration;
using Shared.Converter.Infrastructure.Adapter.Interfaces.Common;
using Shared.Converter.Infrastructure.Adapter.Interfaces.FrequencyConverter;
using Shared.Converter.Infrastructure.Adapter.Interfaces.MotorModule;
using Shared.Load.ApplicationServices.Common.SS_CalculateTraversingDistance;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.Enums;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Adapter.Interfaces.Alien;
using Shared.Motor.Infrastructure.Interfaces;
using Siemens.Sizer.ConfigurationEngineInterface;
using Siemens.Sizer.Significance;
using System.Collections.Generic;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Cable.Infrastructure.Adapter.Interfaces;
using Shared.Axis.DomainModel;

namespace Shared.Axis.Infrastructure.Adapter.Interfaces
{
  public interface IAxis : IReadOnlyAxis, INamedIdentifiable
  {
    /// <summary>
    /// Hides IReadOnlyAxis.GetPortfolioSettings with a writable return type. The load distribution,
    /// load adapter, motor, alien motor, cable, frequency converter, motor module and converter
    /// getters do the same.
    /// </summary>
    IPortfolioSettings GetPortfolioSettings();

    ILoadDistributionSettings GetLoadDistributionSettings();

    ILoadAdapter GetLoadAdapter();
    /// <summary>
    /// State and result are set separately here. For this combination only the result has a delete
    /// method.
    /// </summary>
    void SetMotorFreqConvCombinationValidationState(ValidationState validationState);
    void SetMotorFreqConvCombinationValidationResult(ValidationResult validationResult);

    /// <summary>
    /// Sets the converter and the motor in one call, each from its own base-type information and
    /// configuration. The adapter gearbox configuration may be left out and then defaults to null.
    /// </summary>
    void SetFreqConvAndUpdateMotor(FreqConvBasetypeInformation freqConvBasetypeInformation, IConfiguration freqConvConfiguration,
                                      MotorBasetypeInformation motorBaseTypeInformation, IConfiguration motorConfiguration,
                                      IConfiguration adapterGearboxConfiguration = null);

    /// <summary>
    /// The adapter gearbox configuration, brake requirement and gearbox type are optional and
    /// default to null.
    /// </summary>
    void SetMotorWithOptions(MotorBasetypeInformation motorBaseTypeInformation, LoadFactorsForSimpleSelection loadFactorsForSimpleSelection,
                         IConfiguration motorConfiguration, IConfiguration adapterGearboxConfiguration = null, bool? brakeRequired = null, GearboxType? gearboxType = null);

    /// <summary>
    /// Each migration setter takes the migrated base type, article and series id. The geared
    /// variant also takes a data id of the base type. The adapter-geared variant adds a gearbox
    /// article and takes a nullable series id.
    /// </summary>
    void SetMigratedMotorProductAndItsSeries(string migratedFullBaseType, string migratedFullArticle, int seriesIdOfMigratedMotor);

    void SetMigratedGearedMotorProductAndItsSeries(string migratedFullBaseType, string migratedDataIdBaseType, string migratedFullArticle, int seriesIdOfMigratedMotor);

    void SetMigratedAdapterGearedMotorProductAndItsSeries(string migratedFullBaseTypeMotor, string migratedFullArticleMotor, string migratedFullArticleGearbox, int? seriesIdOfMigratedMotor);

    void DeleteMotorFreqConvCombinationValidationResult();
    void RemoveDevice(string deviceId);

    void SetMotorConverterConfigCombinationValidationResult(ValidateMotorConverterConfigCombinationResult motorFreqConvConfigCombinationResult);
    void SetMotorConverterConfigCombinationValidationState(ValidationState validationState);
    void DeleteMotorConverterConfigCombinationValidationResult();
    void DeleteMotorConverterConfigCombinationValidationState();

    /// <summary>
    /// The control mode is set either together with the device articles updated alongside it, or
    /// through a writable container the caller supplies.
    /// </summary>
    void SetSelectedControlMode(ControlMode controlMode, IEnumerable<UpdatedDeviceArticles> updatedDeviceArticles);
    void SetSelectedControlModeWithinTransaction(IPropertyContainer writableAxis, ControlMode controlMode);
    void SetControlModesValidationResult(ValidateControlModesResult controlModesValidationResult);
    void DeleteControlModesValidationResult();
    void SetControlModesValidationState(ValidationState validationState);
    void DeleteControlModesValidationState();
    void SetMainSubGearboxesIsDifferent(bool gearboxIsDifferent);
    void DeleteMainSubGearboxesIsDifferent();
    /// <summary>
    /// The required pulse frequency is nullable, so it can also be set to null.
    /// </summary>
    void SetRequiredPulseFrequency(int? pulseFrequency);
    void SetCmcTopoNameInTransaction(IGraph graph, string topoName);

    IMotor GetMotor();
    IAlienMotor GetAlienMotor();
    ICable GetCable();
    IRampUpAdapter GetRampUpAdapter();
    IFrequencyConverter GetFrequencyConverter();
    IMotorModule GetMotorModule();
    IConverter GetConverter();

    /// <summary>
    /// Factories come in two forms. The parameterless ones return the new adapter. The overloads
    /// that take a graph and an axis id return a string.
    /// </summary>
    IMotorModule CreateMotorModule();
    IMotor CreateMotor();
    string CreateMotor(IGraph graph, string axisId, IDimSpecDataProvider dimSpecDataProvider, CalculateTraversingDistanceResult calculateTraversingDistanceResult, IAxisDataForMotors axisDataForMotors);
    IAlienMotor CreateAlienMotor();
    string CreateAlienMotor(IGraph graph, string axisId, INameService nameService);
    IMotor CreateDriveSystem();
    string CreateDriveSystem(IGraph graph, string axisId, IDimSpecDataProvider dimSpecDataProvider, bool isElvIntegrated);
    IFrequencyConverter CreateFrequencyConverter();

    void DeleteSelectedMotor();

    /// <summary>
    /// Setting and removing the axis type each have a variant that works through a graph the caller
    /// supplies.
    /// </summary>
    void SetAxisType(AxisType axisType);
    void SetAxisTypeInTransaction(IGraph graph, AxisType axisType);
    void RemoveAxisType();
    void RemoveAxisTypeInTransaction(IGraph graph);
    void ChangeNotes(string notes);
  }
}
