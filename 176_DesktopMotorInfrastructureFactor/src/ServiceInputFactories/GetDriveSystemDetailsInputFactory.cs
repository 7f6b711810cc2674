using Siemens.Sizer.Significance;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelectionOfDriveSystems;
using Shared.Motor.ApplicationServices.SS_GetDriveSystemDetails;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.Interfaces.ExtraLowVoltage;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;

namespace Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;

/// <summary>
/// Factory to create inputs for <see cref="ISelectSuitableDriveSystemsApplicationService"/>.
/// </summary>
public class GetDriveSystemDetailsInputFactory
{
    /// <summary>
    /// Axis and motor are fixed at construction, so one instance builds inputs for a single axis
    /// and motor.
    /// </summary>
    private IReadOnlyMotor ReadOnlyMotor { get; }
    private IReadOnlyAxis ReadOnlyAxis { get; }
    private IServiceBase<GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput,
        GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult> GetDefaultFactorsForSimpleSelection { get; }
    private IDriveSystemBrakingResistorFactory BrakingResistorFactory { get; }
    private IConverterDataProviderForDriveSystemFactory ConverterDataProviderForDriveSystemFactory { get; }
    private IConfigurationResultsProviderFactory ConfigResultsProviderFactory { get; }
    private ILoadDataProviderForRotaryMotorsFactory LoadDataProviderFactory { get; }
    private IAxisDataForMotorFactory AxisDataForMotorFactory { get; }

    /// <summary>
    /// If a base motor is already selected in the axis, it can be used.
    /// For example: Should the motor already selected and go in the results or should it be selected after another.
    /// </summary>
    private bool UseSelectedBaseTypeFromPersistence { get; }
    /// <summary>
    /// Options like shaft and bearings should be considered as part of force load. 
    /// For example, the checkbox in the load tab is checked should to be considered as a part of the load calculation.
    /// </summary>
    private bool ConsiderOptions { get; }

    /// <param name="axis">axis </param>
    /// <param name="motor">has the all details of the motor</param>
    /// <param name="considerOptions">Options like shaft and bearings should be considered as part of force load. For example, the checkbox in the load tab is checked should to be considered as a part of the load calculation.</param>
    /// <param name="useSelectedBaseTypeFromPersistence">if a base motor is already selected in the axis, defines if it should be selected based on or the same will be removed</param>
    /// <param name="configResultsProviderFactory">A factory to create configuration results provider </param>
    /// <param name="loadDataProviderFactory">A factory to create load data provider </param>
    /// <param name="getDefaultFactorsForSimpleSelection">Use case for create the simple selection with default factor for speed and torque </param>
    public GetDriveSystemDetailsInputFactory(IReadOnlyAxis axis,
        IReadOnlyMotor motor,
        bool considerOptions,
        bool useSelectedBaseTypeFromPersistence,
        IDriveSystemBrakingResistorFactory brakingResistorFactory,
        IConverterDataProviderForDriveSystemFactory converterDataProviderForDriveSystemFactory,
        IConfigurationResultsProviderFactory configResultsProviderFactory,
        ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
        IAxisDataForMotorFactory axisDataForMotorFactory,
        IServiceBase<GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput,
        GetDefaultFactorsForSimpleSelectionOfDriveSystemsResult> getDefaultFactorsForSimpleSelection = null)
    {
        ReadOnlyAxis = axis;
        ReadOnlyMotor = motor;
        ConsiderOptions = considerOptions;
        UseSelectedBaseTypeFromPersistence = useSelectedBaseTypeFromPersistence;
        // This service may be null; simple-selection factors then come from the motor instead.
        GetDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
        BrakingResistorFactory = brakingResistorFactory;
        ConverterDataProviderForDriveSystemFactory = converterDataProviderForDriveSystemFactory;
        ConfigResultsProviderFactory = configResultsProviderFactory;
        LoadDataProviderFactory = loadDataProviderFactory;
        AxisDataForMotorFactory = axisDataForMotorFactory;
    }

    /// <summary>
    /// Creates the inputs for the <see cref="ISelectSuitableDriveSystemsApplicationService"/>, as created in the case of clicking the Motor Finder.
    /// </summary>
    /// <returns>Inputs for <see cref="ISelectSuitableDriveSystemsApplicationService"/></returns>
    public GetDriveSystemDetailsInput GetInputData()
    {
        // No motor data ID is passed, so the selection starts without a preset motor unless the
        // persisted base type is used.
        return GetInputData(null);
    }
    /// <summary>
    /// Creats the inputs that were selected on the final motor selection screen, to simulate the results based on the motor selection so that user can compare the results.
    /// </summary>
    /// <param name="motorDataId"> Motor ID</param>
    /// <returns>Inputs for <see cref="ISelectSuitableDriveSystemsApplicationService"/>  </returns>
    public GetDriveSystemDetailsInput GetInputData(MotorProductDataId motorDataId)
    {
        var motorProductDataId = motorDataId;
        IDriveSystemConfigurationResultsProvider driveSystemConfigurationResults = null;
        // The persisted base type replaces the passed ID only when a motor exists and the flag is
        // set.
        if (ReadOnlyMotor != null && UseSelectedBaseTypeFromPersistence)
        {
            motorProductDataId = ReadOnlyMotor?.GetSelectedBaseTypeDataId();
            // Configuration results are only needed when options such as shaft and bearings count
            // toward the load.
            if (ConsiderOptions)
            {
                // Dereferences the axis, so this path needs a non-null axis.
                driveSystemConfigurationResults = ConfigResultsProviderFactory.CreateForDriveSystem(ReadOnlyAxis.Id);
            }
        }

        var serviceReader = new ServiceInputReaderFromAdapter(ReadOnlyAxis, ReadOnlyMotor);
        var geareddimensioningSpecifications = serviceReader.ReadGearedDimensioningSpecifications();
        // Without an axis the divergent supply voltage is taken as 0.
        var permanentlyDivergentSupplyVoltage = ReadOnlyAxis?.GetPortfolioSettings().GetPermanentlyDivergentSupplyVoltage().Value ?? 0;
        var axisDataForMotors = AxisDataForMotorFactory.GetAxisDataForMotor(ReadOnlyAxis?.Id);
        MotorPortfolioSelectionSettings preSelectionSettingsForMotor = null;
        // Portfolio settings stay null when there is no axis.
        if (ReadOnlyAxis != null)
        {
            preSelectionSettingsForMotor = serviceReader.ReadMotorPortfolioSettings();
        }
        ILoadDataProviderForRotaryMotors loadDataProvider;
        // From here on the axis is dereferenced directly, so a null axis fails here despite the
        // checks above.
        if (ReadOnlyAxis.GetLoadAdapter().HasNoneLoadType())
        {
            // With no load type defined, the load is described by speed and torque factors instead
            // of a load cycle.
            var loadFactorsDataForSimpleSelection =
           this.GetLoadFactorsForSimpleSelection(motorProductDataId, preSelectionSettingsForMotor, permanentlyDivergentSupplyVoltage, geareddimensioningSpecifications, axisDataForMotors);
            loadDataProvider = LoadDataProviderFactory.Create(ReadOnlyAxis.Id, loadFactorsDataForSimpleSelection);
        }
        else
        {
            loadDataProvider = LoadDataProviderFactory.Create(ReadOnlyAxis.Id);
        }

        // The braking resistor factory is optional; without it no dimensioning is passed on.
        var brakingResistorDimensioning = BrakingResistorFactory?.CreateDriveSystemBrakingResistorDimensioning();
        var converterDataProvider = this.ConverterDataProviderForDriveSystemFactory.CreateConverterDataProvider(ReadOnlyAxis.Id);

        // Validation checks are created without a dependency.
        var axisValidationChecks = new Shared.Axis.DomainServices.AxisValidationChecks(null);

        // Motor voltages are based on three-phase 400 V supply, shifted by the divergent supply
        // voltage, 0 when none is set.
        var voltageCalculationsInput = new DataToDetermineMotorVoltages(StandardSupplySystem.StdSupplySystem__400V_3AC_50Hz, permanentlyDivergentSupplyVoltage);
        (AllMotorOrderNumbers, AllMotorOrderNumbers) gantryAndMainSubMotors = default;
        // None (individual drive) is the default when the axis is neither gantry nor main/sub.
        var loadDistributionType = LoadDistributionType.None;
        // For gantry, the first item holds this motor's order numbers and the second those of the
        // paired gantry axis; either may be null.
        if (ReadOnlyAxis.GetLoadDistributionSettings()?.IsGantry() == true)
        {
            gantryAndMainSubMotors.Item1 = ReadOnlyMotor?.GetAllMotorOrderNumbers(string.Empty);
            gantryAndMainSubMotors.Item2 = ReadOnlyAxis.GetOtherGantryAxis()?.GetMotor()?.GetAllMotorOrderNumbers(string.Empty);
            loadDistributionType = LoadDistributionType.Gantry;
        }
        // Checked after gantry, so if both settings report true, main/sub overwrites the gantry
        // pair and type.
        if (ReadOnlyAxis.GetLoadDistributionSettings()?.IsMainSub() == true)
        {
            gantryAndMainSubMotors.Item1 = ReadOnlyMotor?.GetAllMotorOrderNumbers(string.Empty);
            gantryAndMainSubMotors.Item2 = ReadOnlyAxis.GetOtherMainSubAxis()?.GetMotor()?.GetAllMotorOrderNumbers(string.Empty);
            loadDistributionType = LoadDistributionType.MainSub;
        }    

        return new GetDriveSystemDetailsInput(
            motorProductDataId,
            new LoadRelatedData(loadDataProvider),
            new PortfolioAndDimSpecSettings(preSelectionSettingsForMotor, geareddimensioningSpecifications.MotorDimSpecs, geareddimensioningSpecifications.GearedSpecificDimSpecs, voltageCalculationsInput),
            new AuxiliaryInterfaces(converterDataProvider, axisValidationChecks, axisDataForMotors, null),
            driveSystemConfigurationResults,
            ConsiderOptions,
            brakingResistorDimensioning,
            gantryAndMainSubMotors,
            loadDistributionType
            );
    }
    /// <summary>
    /// Returns null when the persisted base type is used or the default-factor service is absent
    /// and the motor is null.
    /// </summary>
    private LoadFactorsForSimpleSelection GetLoadFactorsForSimpleSelection(
        MotorProductDataId motorProductDataId,
        MotorPortfolioSelectionSettings motorPortfolioSelectionSettings,
        double permanentlyDivergentSupplyVoltage,
        GearedDimensioningSpecifications dimensioningSpecifications,
        IAxisDataForMotors axisDataForMotors)
    {
        LoadFactorsForSimpleSelection loadFactorsForSimpleSelection;

        // Default factors are requested only when no persisted base type is reused and the service
        // exists; otherwise the motor's stored factors apply.
        if (!this.UseSelectedBaseTypeFromPersistence && this.GetDefaultFactorsForSimpleSelection != null)
        {
            var input = new GetDefaultFactorsForSimpleSelectionOfDriveSystemsInput(
                motorProductDataId,
                motorPortfolioSelectionSettings,
                permanentlyDivergentSupplyVoltage,
                dimensioningSpecifications,
                axisDataForMotors);

            // Blocking call; the result's four factors are wrapped as SZDouble in speed, torque,
            // overload speed, overload torque order.
            var getDefaultFactorsForSimpleResult = this.GetDefaultFactorsForSimpleSelection.RequestSync(input);
            loadFactorsForSimpleSelection = new LoadFactorsForSimpleSelection(
                new SZDouble(getDefaultFactorsForSimpleResult.BaseLoadSpeedFactor),
                new SZDouble(getDefaultFactorsForSimpleResult.BaseLoadTorqueFactor),
                new SZDouble(getDefaultFactorsForSimpleResult.OverloadSpeedFactor),
                new SZDouble(getDefaultFactorsForSimpleResult.OverloadTorqueFactor));
        }
        else
        {
            loadFactorsForSimpleSelection = this.ReadOnlyMotor?.GetLoadFactorsForSimpleSelection();
        }

        return loadFactorsForSimpleSelection;
    }
}
