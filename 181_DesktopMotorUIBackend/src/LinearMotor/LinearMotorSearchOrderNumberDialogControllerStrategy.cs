/*
 * Holds the input and output of the linear-motor order-number search.
 * SetOrderNumberAndShortOptionsToSearch stores the order number and short options and raises
 * InputChanged. GetInputData builds the find-service input from the stored order number and the
 * axis. State, progress and result are written only through the SetSearchService methods, and each
 * write raises its matching event.
 */
using System;
using Desktop.Common.UI.Backend.Controller;
using Desktop.Motor.UI.Backend.Interfaces.LinearMotor;
using Desktop.Motor.UI.Backend.LinearMotor.LinearMotorServiceInputFactory;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Motor.ApplicationServices.LinearMotor.SS_FindLinearMotorByOrderNumber;
using Shared.Motor.DomainModel.LinearMotor;
using Shared.Motor.Infrastructure.Interfaces.Factories;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Generic;
using Shared.Common.Infrastructure.Globalization;

namespace Desktop.Motor.UI.Backend.LinearMotor;

/// <summary>
/// LinearMotorSearchOrderNumberDialogControllerStrategy
/// </summary>
public class
    LinearMotorSearchOrderNumberDialogControllerStrategy :
    ISearchLinearMotorOrderNumberDialogControllerStrategy
{
    /// <summary>
    /// These backing fields let the property setters below raise an event on each write.
    /// </summary>
    private FindLinearMotorByOrderNumberResult? _result;
    private SearchServiceState _state;
    private int _progress;

    #region Properties
    private IAxis Axis { get; }

    /// <inheritdoc />
    public IConverterDataProviderFactory ConverterDataProviderFactory { get; }

    /// <inheritdoc />
    public IConfigInputBuilderFactory ConfigInputBuilderFactory { get; }

    /// <inheritdoc />
    public ISizerGlobalization Globalization { get; }

    /// <inheritdoc />
    public event EventHandler? StateChanged;

    /// <inheritdoc />
    public event EventHandler? ProgressChanged;

    /// <inheritdoc />
    public event EventHandler? ResultChanged;

    /// <summary>
    /// Stays empty until SetOrderNumberAndShortOptionsToSearch runs, so GetInputData called earlier
    /// builds the product id from an empty string.
    /// </summary>
    private string OrderNumber { get; set; } = string.Empty;

    private IList<string> ShortOptions { get; set; } = new List<string>();
    #endregion

    /// <inheritdoc />
    public LinearMotorSearchOrderNumberDialogControllerStrategy(
        IAxis axis, 
        IConverterDataProviderFactory converterDataProviderFactory,
        IConfigInputBuilderFactory configInputBuilderFactory,
        ISizerGlobalization globalization)
    {
        Axis = axis;
        ConverterDataProviderFactory = converterDataProviderFactory;
        ConfigInputBuilderFactory = configInputBuilderFactory;
        Globalization = globalization;
    }

    /// <inheritdoc />
    public FindLinearMotorByOrderNumberResult? Result
    {
        get => _result;
        // The event is raised on every assignment, even when the same result is set again.
        private set
        {
            _result = value;
            ResultChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <inheritdoc />
    public SearchServiceState State
    {
        get => _state;
        private set
        {
            _state = value;
            StateChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <inheritdoc />
    public int Progress
    {
        get => _progress;
        private set
        {
            _progress = value;
            ProgressChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <inheritdoc />
    public event EventHandler? InputChanged;

    /// <inheritdoc />
    public void RegisterForEvents() { }

    /// <inheritdoc />
    public void UnregisterFromEvents() { }

    /// <inheritdoc />
    public FindLinearMotorByOrderNumberInput GetInputData()
    {
        // Only the stored order number goes into the product id; the short options are not part of
        // the input built here.
        var linearMotorProductDataId = new LinearMotorProductDataId(OrderNumber);
        // A new input factory is built on each call from the axis, the converter and config-input
        // factories and the globalization service.
        var findLinearMotorByOrderNumberInputFactory = new FindLinearMotorByOrderNumberInputFactory(
            Axis,
            ConverterDataProviderFactory,
            ConfigInputBuilderFactory,
            Globalization);

        return findLinearMotorByOrderNumberInputFactory.
            CreateFindLinearMotorByOrderNumberInput(linearMotorProductDataId);
    }

    /// <inheritdoc />
    public ValidationState GetStateOfInputs()
    {
        // The inputs always count as valid; no check is made on the stored order number.
        return ValidationState.Valid;
    }

    /// <inheritdoc />
    public void SetSearchServiceState(SearchServiceState state)
    {
        State = state;
    }

    /// <inheritdoc />
    public void SetSearchServiceProgress(int progress)
    {
        Progress = progress;
    }

    /// <inheritdoc />
    public void SetSearchServiceResult(FindLinearMotorByOrderNumberResult result)
    {
        Result = result;
    }

    /// <inheritdoc />
    public void SetOrderNumberAndShortOptionsToSearch(string orderNumber, IList<string> shortOptions)
    {
        // Both values are stored before InputChanged is raised, so handlers see the order number
        // and the short options together.
        OrderNumber = orderNumber;
        ShortOptions = shortOptions;
        InputChanged?.Invoke(this, EventArgs.Empty);
    }
}
