/*
 * Assembles the inputs for the plain and geared rotary motor detail services from a read-only axis
 * and motor given at construction. Both public creators go through GetInputData. GetInputData
 * picks the motor data id, then gathers portfolio and dimensioning settings, auxiliary interfaces,
 * load data and configuration data. For gantry or main/sub axes it also collects the order numbers
 * of both coupled motors. Load data is built after the portfolio settings and auxiliary interfaces
 * because it may need them. The optional default-factors service is used only when the axis has no
 * load type and persisted base types are not in use.
 */
namespace Desktop.Motor.Infrastructure.Factories.ServiceInputFactories;

using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Motor.ApplicationServices.Common.ApplicationServiceInputs;
using Shared.Motor.ApplicationServices.SS_GetDefaultFactorsForSimpleSelection;
using Shared.Motor.ApplicationServices.SS_GetGearedMotorDetails;
using Shared.Motor.ApplicationServices.SS_GetMotorDetails;
using Shared.Motor.DomainModel;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.DomainModel.ProductData;
using Shared.Motor.DomainServices.LoadCalculations.Loads4Dimensioning.RotaryMotor;
using Shared.Motor.Infrastructure.Adapter.Interfaces;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.Significance;

using IAuxiliaryInterfacesFactory = Desktop.Motor.Infrastructure.Adapter.Interfaces.IAuxiliaryInterfacesFactory;

public class ServiceInputFactory : ServiceInputFactoryBase
{
    /// <summary>
    /// Optional; when null, load factors for simple selection are taken from the motor instead of
    /// being computed.
    /// </summary>
    private IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult> GetDefaultFactorsForSimpleSelection { get; }

    public ServiceInputFactory(
        IReadOnlyAxis axis,
        IReadOnlyMotor motor,
        bool considerOptions,
        bool useSelectedBaseTypeFromPersistence,
        IConfigurationResultsProviderFactory configurationResultsProviderFactory,
        ILoadDataProviderForRotaryMotorsFactory loadDataProviderFactory,
        IAuxiliaryInterfacesFactory auxiliaryInterfacesFactory,
        IServiceBase<GetDefaultFactorsForSimpleSelectionInput, GetDefaultFactorsForSimpleSelectionResult>
            getDefaultFactorsForSimpleSelection = null) : base(
        axis,
        motor,
        considerOptions,
        useSelectedBaseTypeFromPersistence,
        configurationResultsProviderFactory,
        loadDataProviderFactory,
        auxiliaryInterfacesFactory)
    {
        this.GetDefaultFactorsForSimpleSelection = getDefaultFactorsForSimpleSelection;
    }

    /// <summary>
    /// Creates <see cref="GetMotorDetailsInput"/> with the help of the <see cref="IReadOnlyMotor"/> and <see cref="IReadOnlyAxis"/> adapter interfaces (+othere interfaces).
    /// </summary>
    /// <returns><see cref="GetMotorDetailsInput"/></returns>
    public GetMotorDetailsInput CreateGetMotorDetailsInput()
    {
        // A null id makes GetInputData use the persisted base type when that is enabled and a
        // motor exists; otherwise null is passed on.
        return this.CreateGetMotorDetailsInput(null);
    }

    /// <summary>
    /// Creates <see cref="GetMotorDetailsInput"/> with the help of the <see cref="IReadOnlyMotor"/> and <see cref="IReadOnlyAxis"/> adapter interfaces (+othere interfaces).
    /// </summary>
    /// <returns><see cref="GetMotorDetailsInput"/></returns>
    public GetMotorDetailsInput CreateGetMotorDetailsInput(MotorProductDataId motorDataId)
    {
        // Both creators share GetInputData; only the motor type differs, and it decides which
        // configuration results provider is created.
        var result = this.GetInputData(motorDataId, MotorType.NonGearedMotor);
        return new(result.LoadRelatedData, result.PortfolioAndDimSpecSettings, result.AuxiliaryInterfaces, result.MotorProductDataId, result.ConfigurationRelatedData, result.AllMotorOrderNumbers, result.LoadDistributionType);
    }

    /// <summary>
    /// Creates <see cref="GetGearedMotorDetailsInput"/> with the help of the <see cref="IReadOnlyMotor"/> and <see cref="IReadOnlyAxis"/> adapter interfaces (+othere interfaces).
    /// </summary>
    /// <returns><see cref="GetGearedMotorDetailsInput"/></returns>
    public GetGearedMotorDetailsInput CreateGetGearedMotorDetailsInput()
    {
        // Same null-id behaviour as the non-geared overload.
        return this.CreateGetGearedMotorDetailsInput(null);
    }

    /// <summary>
    /// Creates <see cref="GetGearedMotorDetailsInput"/> with the help of the <see cref="IReadOnlyMotor"/> and <see cref="IReadOnlyAxis"/> adapter interfaces (+othere interfaces).
    /// </summary>
    /// <returns><see cref="GetGearedMotorDetailsInput"/></returns>
    public GetGearedMotorDetailsInput CreateGetGearedMotorDetailsInput(MotorProductDataId motorDataId)
    {
        var result = this.GetInputData(motorDataId, MotorType.GearedMotor);
        return new(result.LoadRelatedData, result.PortfolioAndDimSpecSettings, result.AuxiliaryInterfaces, result.MotorProductDataId, result.ConfigurationRelatedData, result.AllMotorOrderNumbers, result.LoadDistributionType);
    }

    // the Idea of this region is to provide same input behavior for all motor inputs from adapter

    #region generic


    /// <summary>
    /// Returns all needed input parameters to create store to store inputs for all Rotary motor applicationService
    /// </summary>
    /// <param name="motorType">motorType to read out other generic inputs for a specific motorType</param>
    /// <returns>all Input Data for all rotary motor applicationServices</returns>
    internal (MotorProductDataId MotorProductDataId, PortfolioAndDimSpecSettings PortfolioAndDimSpecSettings, AuxiliaryInterfaces AuxiliaryInterfaces, LoadRelatedData LoadRelatedData, ConfigurationRelatedData ConfigurationRelatedData, (AllMotorOrderNumbers, AllMotorOrderNumbers) AllMotorOrderNumbers, LoadDistributionType LoadDistributionType)
        GetInputData(MotorProductDataId motorDataId, MotorType motorType)
    {
        // The passed id is replaced by the motor's persisted selected base type when a motor
        // exists and persistence is enabled. With no motor, the passed id stands even if the flag
        // is set.
        MotorProductDataId motorProductDataId = motorDataId;
        if (this.ReadOnlyMotor is not null && this.UseSelectedBaseTypeFromPersistence)
        {
            motorProductDataId = this.ReadOnlyMotor.GetSelectedBaseTypeDataId();
        }

        var portfolioAndDimSpecSettings = this.GetPortfolioAndDimSpecSettings();
        // Built once from the axis; it is passed on to the load data and possibly to the
        // default-factors service.
        var auxiliaryInterfaces = this.AuxiliaryInterfacesFactory.Create(ReadOnlyAxis);
        // Must come after the two lines above, because simple-selection load factors may be
        // computed from the id, settings and interfaces.
        var loadRelatedData = this.GetLoadRelatedData(motorProductDataId, portfolioAndDimSpecSettings, auxiliaryInterfaces);
        var configurationRelatedData = this.GetConfigurationRelatedData(motorType);
        // Both order-number slots start null and stay null unless the axis is gantry or main/sub
        // coupled.
        var allMotorOrderNumbers = (AllMotorOrderNumbers1: (AllMotorOrderNumbers)null,
            AllMotorOrderNumbers2: (AllMotorOrderNumbers)null);
        // The enum's zero value is kept when the axis is neither gantry nor main/sub.
        LoadDistributionType loadDistributionType = default;

        // The gantry and main/sub checks run in sequence; if both held, the main/sub branch would
        // overwrite the gantry values because it runs second.
        if (this.ReadOnlyAxis?.GetLoadDistributionSettings()?.IsGantry() == true)
        {
            // Slot 1 holds this motor's order numbers and slot 2 those of the partner axis's
            // motor; either stays null if that motor or partner axis is missing.
            allMotorOrderNumbers.AllMotorOrderNumbers1 = this.ReadOnlyMotor?.GetAllMotorOrderNumbers(string.Empty);
            allMotorOrderNumbers.AllMotorOrderNumbers2 = this.ReadOnlyAxis.GetOtherGantryAxis()?.GetMotor()?.GetAllMotorOrderNumbers(string.Empty);
            loadDistributionType = LoadDistributionType.Gantry;
        }

        if (this.ReadOnlyAxis?.GetLoadDistributionSettings()?.IsMainSub() == true)
        {
            allMotorOrderNumbers.AllMotorOrderNumbers1 = this.ReadOnlyMotor?.GetAllMotorOrderNumbers(string.Empty);
            allMotorOrderNumbers.AllMotorOrderNumbers2 = this.ReadOnlyAxis.GetOtherMainSubAxis()?.GetMotor()?.GetAllMotorOrderNumbers(string.Empty);
            loadDistributionType = LoadDistributionType.MainSub;
        }

        return new(
            motorProductDataId,
            portfolioAndDimSpecSettings,
            auxiliaryInterfaces,
            loadRelatedData,
            configurationRelatedData,
            allMotorOrderNumbers,
            loadDistributionType);
    }

    /// <summary>
    /// Chooses the load data source; the axis must not be null. With no load type on the axis, load
    /// factors for simple selection are handed to the provider. Otherwise the provider is created
    /// from the axis id alone.
    /// </summary>
    internal LoadRelatedData GetLoadRelatedData(MotorProductDataId motorProductDataId, PortfolioAndDimSpecSettings portfolioAndDimSpecSettings, AuxiliaryInterfaces auxiliaryInterfaces)
    {
        ILoadDataProviderForRotaryMotors loadDataProvider;

        if (this.ReadOnlyAxis.GetLoadAdapter().HasNoneLoadType())
        {
            var loadFactorsForSimpleSelection = this.GetLoadFactorsForSimpleSelection(
                motorProductDataId,
                portfolioAndDimSpecSettings,
                auxiliaryInterfaces);
            loadDataProvider = this.LoadDataProviderFactory.Create(this.ReadOnlyAxis.Id, loadFactorsForSimpleSelection);
        }
        else
        {
            loadDataProvider = this.LoadDataProviderFactory.Create(this.ReadOnlyAxis.Id);
        }

        return new(loadDataProvider);
    }

    internal PortfolioAndDimSpecSettings GetPortfolioAndDimSpecSettings()
    {
        // Null when the axis has no portfolio settings.
        var voltagesProviderInput = this.GetDataToDetermineMotorVoltages(); // may be null
        var readerFromAdapter = new ServiceInputReaderFromAdapter(this.ReadOnlyAxis, this.ReadOnlyMotor);
        var motorPortfolioSettings = readerFromAdapter.ReadMotorPortfolioSettings();
        // When null, both dimensioning spec parts passed below are null as well.
        var dimensioningSpecifications = readerFromAdapter.ReadGearedDimensioningSpecifications(); // may be null

        return new PortfolioAndDimSpecSettings(
            motorPortfolioSettings,
            dimensioningSpecifications?.MotorDimSpecs,
            dimensioningSpecifications?.GearedSpecificDimSpecs,
            voltagesProviderInput);
    }

    /// <summary>
    /// Returns the motor's stored factors when persisted base types are in use or no
    /// default-factors service was given; the result is null if there is also no motor. Otherwise
    /// it asks the service for defaults.
    /// </summary>
    internal LoadFactorsForSimpleSelection GetLoadFactorsForSimpleSelection(MotorProductDataId motorProductDataId, PortfolioAndDimSpecSettings portfolioAndDimSpecSettings, AuxiliaryInterfaces auxiliaryInterfaces)
    {
        if (this.UseSelectedBaseTypeFromPersistence
            || this.GetDefaultFactorsForSimpleSelection is null)
        {
            return this.ReadOnlyMotor?.GetLoadFactorsForSimpleSelection();
        }

        GetDefaultFactorsForSimpleSelectionInput input = new GetDefaultFactorsForSimpleSelectionInput(
            motorProductDataId,
            portfolioAndDimSpecSettings,
            auxiliaryInterfaces);

        // Runs the service synchronously with the id, settings and interfaces gathered in
        // GetInputData.
        var result = this.GetDefaultFactorsForSimpleSelection.RequestSync(input);

        // Each raw factor is wrapped in SZDouble: speed and torque for base load, then speed and
        // torque for overload.
        return new LoadFactorsForSimpleSelection(
            new SZDouble(result.BaseLoadSpeedFactor),
            new SZDouble(result.BaseLoadTorqueFactor),
            new SZDouble(result.OverloadSpeedFactor),
            new SZDouble(result.OverloadTorqueFactor));
    }
    #endregion
}
