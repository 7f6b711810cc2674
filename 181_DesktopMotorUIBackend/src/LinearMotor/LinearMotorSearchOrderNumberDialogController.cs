/*
 * Drives the dialog that looks up a linear motor by order number, over a strategy and a state
 * machine built around the find service. Initialize subscribes to the strategy's StateChanged and
 * ResultChanged events and re-raises them from this controller, and the properties below read the
 * strategy's current state and result. SearchOrderNumber restarts the state machine around a new
 * order number and short options. SetFoundBaseType takes a found base type and configuration,
 * computes default load factors for simple selection, and puts the motor with its options on the
 * axis only if the axis already has a motor.
 */
using System.Collections.Generic;
using System.Globalization;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Common.UI.Backend.Helpers;
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Motor.ApplicationServices.LinearMotor.SS_FindLinearMotorByOrderNumber;
using Shared.Motor.ApplicationServices.LinearMotor.SS_GetDefaultFactorsForSimpleSelectionLinear;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.DomainModel.LoadData;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using Siemens.Sizer.ConfigurationEngineInterface;
using Shared.Motor.DomainModel;
using Siemens.Sizer.Logging.Interfaces;
using Siemens.Sizer.UnitHandling;
using System;
using System.Diagnostics.CodeAnalysis;
using Shared.Common.ApplicationServices.Commons;
using Shared.Common.ApplicationServices.General.SS_GetImageId;
using Shared.Common.DomainModel.Commons;

namespace Desktop.Motor.UI.Backend.LinearMotor;

/// <summary>
/// LinearMotorSearchOrderNumberDialogController
/// </summary>
public class LinearMotorSearchOrderNumberDialogController : ISearchLinearMotorOrderNumberDialogController
{
    /// <inheritdoc/>
    public IAxis Axis { get; }

    /// <inheritdoc />
    public ISearchLinearMotorOrderNumberDialogControllerStrategy ControllerStrategy { get; }

    /// <inheritdoc />
    public ControllerStateMachine<IServiceBase<FindLinearMotorByOrderNumberInput, FindLinearMotorByOrderNumberResult>, FindLinearMotorByOrderNumberInput, FindLinearMotorByOrderNumberResult> ControllerStateMachine { get; }

    /// <inheritdoc />
    public IServiceBase<FindLinearMotorByOrderNumberInput, FindLinearMotorByOrderNumberResult> FindLinearMotorByOrderNumber { get; }

    /// <inheritdoc />
    public IServiceBase<GetDefaultFactorsForSimpleSelectionLinearInput,
            GetDefaultFactorsForSimpleSelectionLinearResult>
        GetDefaultFactorsForSimpleSelectionLinear { get; }

    /// <inheritdoc />
    public ISS_GetImageId GetImageId { get; }

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    public IConverterDataProviderFactory ConverterDataProviderFactory { get; }

    /// <inheritdoc/>
    [ExcludeFromCodeCoverage]
    public IConfigurationResultsProviderFactory ConfigurationResultsProviderFactory { get; }

    /// <inheritdoc />
    public CultureInfo CultureInfo { get; }

    /// <inheritdoc />
    public LinearMotorSearchOrderNumberDialogController(IAxis axis,
        ISearchLinearMotorOrderNumberDialogControllerStrategy controllerStrategy,
        IServiceBase<FindLinearMotorByOrderNumberInput, FindLinearMotorByOrderNumberResult> findLinearMotorByOrderNumber,
        IServiceBase<GetDefaultFactorsForSimpleSelectionLinearInput,
            GetDefaultFactorsForSimpleSelectionLinearResult> getDefaultFactorsForSimpleSelectionLinear,
        ISS_GetImageId getImageId,
        IConverterDataProviderFactory converterDataProviderFactory,
        IConfigurationResultsProviderFactory configurationResultsProviderFactory,
        CultureInfo cultureInfo,
        ISizerLogger logger)
    {
        Axis = axis;
        // Only the strategy is null-checked, because the state machine, the event wiring and every
        // result property depend on it; the other dependencies are stored as given.
        ControllerStrategy = controllerStrategy ?? throw new ArgumentNullException(nameof(controllerStrategy));
        FindLinearMotorByOrderNumber = findLinearMotorByOrderNumber;
        GetDefaultFactorsForSimpleSelectionLinear = getDefaultFactorsForSimpleSelectionLinear;
        GetImageId = getImageId;
        ConverterDataProviderFactory = converterDataProviderFactory;
        CultureInfo = cultureInfo;
        ConfigurationResultsProviderFactory = configurationResultsProviderFactory;
        // The state machine receives the same strategy instance that the properties of this
        // controller read, together with the find service and the logger.
        ControllerStateMachine =
            new ControllerStateMachine<IServiceBase<FindLinearMotorByOrderNumberInput, FindLinearMotorByOrderNumberResult>, FindLinearMotorByOrderNumberInput, FindLinearMotorByOrderNumberResult>(
                FindLinearMotorByOrderNumber, ControllerStrategy, logger);
    }

    /// <summary>
    /// Turns a search hit into a motor on the axis: it builds the base type information, computes
    /// the load factors, and then hands both with the configuration to the axis.
    /// </summary>
    private void SetBaseTypeAndOptions(
        LinearMotorBaseTypeData baseTypeData,
        IConfiguration configuration)
    {
        // Only the product data id, order number and series name come from the search result; the
        // remaining arguments are fixed values or null.
        var motorBaseTypeInformation = new MotorBasetypeInformation(
            baseTypeData.MotorProductDataId,
            baseTypeData.OrderNumber,
            baseTypeData.SeriesName,
            null,
            new ManufacturerInfo(true, null),
            null);

        // The load factors are computed before the motor check below, so the default-factors
        // service path runs even when the method then returns without changing the axis.
        LoadFactorsForSimpleSelection loadFactorsForSimpleSelection =
            GetLoadFactorsForSimpleSelection(baseTypeData.DataId, configuration.OrderNumbers);

        // With no motor on the axis the found base type is discarded and the axis is left
        // unchanged.
        if (Axis.GetMotor() == null)
        {
            return;
        }

        Axis.SetMotorWithOptions(motorBaseTypeInformation, loadFactorsForSimpleSelection, configuration);
    }

    /// <summary>
    /// Get load factors for simple selection at the first time after the order number is found.
    /// </summary>
    protected LoadFactorsForSimpleSelection GetLoadFactorsForSimpleSelection(
        LinearMotorProductDataId motorProductDataId, IOrderNumbers orderNumbersFromConfiguration)
    {
        // A new factory is built on every call from the default-factors service and both provider
        // factories, so nothing is cached between searches.
        DefaultFactorsForSimpleSelectionLinearFactory defaultFactorsForSimpleSelectionLinearFactory =
            new DefaultFactorsForSimpleSelectionLinearFactory
            (
                GetDefaultFactorsForSimpleSelectionLinear,
                ConverterDataProviderFactory,
                ConfigurationResultsProviderFactory
            );

        // The axis is passed along with the product id and the order numbers from the
        // configuration so the factory can compute factors for this axis.
        return defaultFactorsForSimpleSelectionLinearFactory
            .GetLoadFactorsForSimpleSelection(motorProductDataId, orderNumbersFromConfiguration, Axis);
    }

    /// <inheritdoc />
    public void Initialize()
    {
        // Pair each call with Deinitialize; subscribing twice adds each handler twice, so every
        // strategy event would then be forwarded twice.
        ControllerStrategy.ResultChanged += OnResultChanged;
        ControllerStrategy.StateChanged += OnStateChanged;
    }

    /// <inheritdoc />
    public void Deinitialize()
    {
        // Removes the handlers added in Initialize so the strategy no longer reaches this
        // controller.
        ControllerStrategy.ResultChanged -= OnResultChanged;
        ControllerStrategy.StateChanged -= OnStateChanged;
    }

    /// <inheritdoc />
    public event EventHandler? StateChanged;

    /// <inheritdoc />
    public event EventHandler? ResultChanged;

    /// <inheritdoc />
    public SearchServiceState State => ControllerStrategy.State;

    /// <inheritdoc />
    public LinearMotorBaseTypeData? BaseTypeData => ControllerStrategy.Result?.LinearMotorBaseTypeData;

    /// <inheritdoc />
    public IConfiguration? Configuration => ControllerStrategy.Result?.Configuration;

    /// <inheritdoc />
    public bool IsInputValidFromResult => ControllerStrategy.Result?.IsInputValid ?? false;

    /// <inheritdoc />
    public bool IsAlternativeProductFromResult => ControllerStrategy.Result?.IsAlternativeProduct ?? false;

    /// <inheritdoc />
    public string GetLinearMotorImageId(string orderNumberWithoutHyphens, string shortOptions)
    {
        // Passes the image-id service along so the provider can resolve the id from the order
        // number and short options.
        return ArticleImageProvider.GetArticleImageId(orderNumberWithoutHyphens, shortOptions, GetImageId);
    }

    /// <inheritdoc />
    public void SetFoundBaseType(LinearMotorBaseTypeData baseTypeData, IConfiguration configuration)
    {
        // Delegates to SetBaseTypeAndOptions, so nothing happens on the axis when it has no motor
        // yet.
        SetBaseTypeAndOptions(baseTypeData, configuration);
    }


    /// <inheritdoc />
    public void SearchOrderNumber(string orderNumberWithoutHyphens, IList<string> shortOptionsInList)
    {
        // The state machine is stopped before the new order number and short options are stored
        // and started again afterwards, so the strategy raises InputChanged while the machine is
        // deinitialized and the restart runs with the new input in place.
        ControllerStateMachine.Deinitialize();
        ControllerStrategy.SetOrderNumberAndShortOptionsToSearch(orderNumberWithoutHyphens, shortOptionsInList);
        ControllerStateMachine.Initialize();
    }

    private void OnStateChanged(object? sender, EventArgs e)
    {
        // The original event arguments are kept and the sender is replaced by this controller.
        StateChanged?.Invoke(this, e);
    }

    private void OnResultChanged(object? sender, EventArgs e)
    {
        // The strategy's arguments are dropped; listeners get this controller as sender and
        // EventArgs.Empty, and read the new values through BaseTypeData, Configuration and the
        // other result properties.
        ResultChanged?.Invoke(this, EventArgs.Empty);
    }
}
