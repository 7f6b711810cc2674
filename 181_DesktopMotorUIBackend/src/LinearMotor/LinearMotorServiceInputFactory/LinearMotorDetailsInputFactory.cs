/*
 * Builds the input for the linear motor details service from the state of one axis. GetInputData
 * gathers, in order, the motor id to use, portfolio and dimension-spec settings, auxiliary
 * interfaces, configuration data, a load data provider and, for gantry axes, the motor order
 * numbers of both axes. CreateGetLinearMotorDetailsInput only repackages that tuple.
 * UseSelectedBaseTypeFromPersistence makes the motor's persisted base type and stored load factors
 * take precedence over the passed id and the default-factors service. ConsiderOptions is handed on
 * to the configuration data lookup.
 */
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Load.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.ApplicationServices.Common.ConfigurationResultsProviders;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetDefaultFactorsForSimpleSelectionLinear;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetLinearMotorDetails;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainServices.Interfaces;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.LinearMotor;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Significance;
using static Desktop.Motor.Infrastructure.Factories.ServiceInputFactories.ServiceInputFactoryBase;

namespace Desktop.Motor.UI.Backend.LinearMotor.LinearMotorServiceInputFactory;

public class LinearMotorDetailsInputFactory(
    IReadOnlyAxis axis,
    IReadOnlyLoad4Dimensioning? load4Dimensioning,
    bool considerOptions,
    bool useSelectedBaseTypeFromPersistence,
    IConverterDataProviderFactory converterDataProviderFactory,
    IConfigurationResultsProviderFactory configurationResultsProviderFactory,
    ILoadDataProviderForLinearMotorsFactory loadProviderFactory,
    IAxisDataForMotorFactory axisDataFactory,
    IServiceBase<GetDefaultFactorsForSimpleSelectionLinearInput, GetDefaultFactorsForSimpleSelectionLinearResult>?
        getDefaultFactorsForSimpleSelection
) : LinearMotorServiceInputFactoryBase(axis)
{
    public IReadOnlyLoad4Dimensioning? Load4Dimensioning { get; } = load4Dimensioning;

    public bool ConsiderOptions { get; } = considerOptions;

    public bool UseSelectedBaseTypeFromPersistence { get; } = useSelectedBaseTypeFromPersistence;
    public IConverterDataProviderFactory ConverterDataProviderFactory { get; } = converterDataProviderFactory;
    public IConfigurationResultsProviderFactory ConfigurationResultsProviderFactory { get; } = configurationResultsProviderFactory;
    public ILoadDataProviderForLinearMotorsFactory LoadProviderFactory { get; } = loadProviderFactory;
    private IAxisDataForMotorFactory AxisDataFactory { get; } = axisDataFactory;
    public IServiceBase<GetDefaultFactorsForSimpleSelectionLinearInput, GetDefaultFactorsForSimpleSelectionLinearResult>? GetDefaultFactorsForSimpleSelection { get; } = getDefaultFactorsForSimpleSelection;

    /// <summary>
    /// The values are the same as those from GetInputData, reordered for the service input
    /// constructor. The id in the result can differ from motorDataId when the persisted base type
    /// is used.
    /// </summary>
    public GetLinearMotorDetailsInput CreateGetLinearMotorDetailsInput(LinearMotorProductDataId motorDataId)
    {
        var (motorProductDataId, portfolioAndDimSpecSettings, auxiliaryInterfaces, loadDataProvider,
                configurationRelatedData, gantryMotorIds) =
            GetInputData(motorDataId);

        return new GetLinearMotorDetailsInput(motorProductDataId, loadDataProvider, portfolioAndDimSpecSettings,
            auxiliaryInterfaces, configurationRelatedData, gantryMotorIds);
    }

    internal (
        LinearMotorProductDataId motorDataId,
        PortfolioAndDimSpecSettingsLinear portfolioAndDimSpecSettings,
        AuxiliaryInterfaces auxiliaryInterfaces,
        ILoadDataProviderForLinearMotors loadDataProvider,
        ConfigurationRelatedData configData,
        (AllMotorOrderNumbers? Axis, AllMotorOrderNumbers? OtherGantryAxis) gantryMotorIds
        ) GetInputData(LinearMotorProductDataId motorDataId)
    {
        // The passed id is replaced by the motor's persisted selected base type only when a motor
        // exists and the persistence flag is set; without a motor the passed id is kept even if
        // the flag is set.
        var innerId = motorDataId;
        if (Axis.GetMotor() != null && UseSelectedBaseTypeFromPersistence)
        {
            innerId = Axis.GetMotor().GetSelectedLinearBaseTypeDataId()!;
        }

        var portfolioAndDimSpecSettings = GetPortfolioAndDimSpecSettings();
        var auxiliaryInterfaces = GetAuxiliaryInterfaces(Axis, ConverterDataProviderFactory, AxisDataFactory, null);
        // Configuration data must exist before the load provider is built, because its
        // MotorConfigurationResultsProvider feeds the load factor calculation below. The converter
        // data provider from the auxiliary interfaces feeds it too.
        var configData = GetConfigurationRelatedData(Axis, ConsiderOptions,
            UseSelectedBaseTypeFromPersistence,
            MotorType.LinearMotor, ConfigurationResultsProviderFactory);
        ILoadDataProviderForLinearMotors loadDataProvider;
        // With no load type on the axis, the load provider is built from simple-selection load
        // factors for the chosen motor id; otherwise the factory creates it from the axis id
        // alone.
        if (Axis.GetLoadAdapter().HasNoneLoadType())
        {
            var loadFactors = GetLoadFactors(innerId!, portfolioAndDimSpecSettings, auxiliaryInterfaces.ConverterDataProvider, configData.MotorConfigurationResultsProvider);
            loadDataProvider = LoadProviderFactory.Create(loadFactors);
        }
        else
        {
            loadDataProvider = LoadProviderFactory.Create(Axis.Id);
        }

        (AllMotorOrderNumbers? Axis, AllMotorOrderNumbers? OtherGantryAxis) gantryMotorIds = default;

        // The tuple starts as default, so both order-number sets stay null unless the load
        // distribution settings exist and report a gantry. A missing other gantry axis, or a
        // missing motor, leaves its entry null.
        if (Axis.GetLoadDistributionSettings()?.IsGantry() ?? false)
        {
            gantryMotorIds.Axis = Axis.GetMotor()?.GetAllMotorOrderNumbers(string.Empty);
            gantryMotorIds.OtherGantryAxis = Axis.GetOtherGantryAxis()?.GetMotor()?.GetAllMotorOrderNumbers(string.Empty);
        }

        return (innerId, portfolioAndDimSpecSettings, auxiliaryInterfaces, loadDataProvider, configData,
            gantryMotorIds);
    }

    /// <summary>
    /// With the persistence flag set, the id becomes the current motor's persisted base type
    /// whatever id was passed in. The method then delegates the choice between stored and
    /// service-computed factors.
    /// </summary>
    internal LoadFactorsForSimpleSelection GetLoadFactors(
        LinearMotorProductDataId motorProductDataId,
        PortfolioAndDimSpecSettingsLinear portfolioAndDimSpecSettings,
        IConverterDataProvider converterDataProvider,
        IMotorConfigurationResultsProvider configResultsProvider)
    {
        if (UseSelectedBaseTypeFromPersistence)
        {
            motorProductDataId = Axis.GetMotor()?.GetSelectedLinearBaseTypeDataId()!;
        }

        return GetLoadFactorsForSimpleSelection(motorProductDataId, portfolioAndDimSpecSettings, converterDataProvider, configResultsProvider);
    }

    internal LoadFactorsForSimpleSelection? GetLoadFactorsForSimpleSelection(
        LinearMotorProductDataId motorProductDataId,
        PortfolioAndDimSpecSettingsLinear portfolioAndDimSpecSettings,
        IConverterDataProvider converterDataProvider,
        IMotorConfigurationResultsProvider configurationResultProvider)
    {
        // Stored factors from the motor are used when the persistence flag is set or no
        // default-factors service was injected; with no motor this yields null.
        if (UseSelectedBaseTypeFromPersistence || GetDefaultFactorsForSimpleSelection == null)
            return Axis.GetMotor()?.GetLoadFactorsForSimpleSelection();
        GetDefaultFactorsForSimpleSelectionLinearInput input = new(motorProductDataId,
            portfolioAndDimSpecSettings.MotorPortfolioSelectionSettings,
            portfolioAndDimSpecSettings.MotorDimSpecs, converterDataProvider, configurationResultProvider);

        // The service is called synchronously, so this blocks until the default factors are
        // computed.
        GetDefaultFactorsForSimpleSelectionLinearResult result =
            GetDefaultFactorsForSimpleSelection.RequestSync(input);

        // The four raw doubles from the result are each wrapped as SZDouble and passed in the
        // order base velocity, base force, overload velocity, overload force.
        return new LoadFactorsForSimpleSelection(new SZDouble(result.BaseLoadVelocityFactor),
            new SZDouble(result.BaseLoadForceFactor), new SZDouble(result.OverloadVelocityFactor),
            new SZDouble(result.OverloadForceFactor));
    }
}
