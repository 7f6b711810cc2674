/*
 * Exposes the fieldbus, regenerative brake and safety functions of an axis portfolio to a UI, and
 * saves fieldbus and brake changes as transforms. Initialize reads all three values, registers
 * with the change observer for the ids in _portfolioNotifications, then calls HandleChange, which
 * reads them again. HandleChange runs TechnologyChanges and then SafetyChanged, and each raises
 * TechnologyChanged, so every refresh fires the event twice. Safety functions are only read here
 * and have no setter.
 */
using System;
using System.Collections.Generic;
using Desktop.Axis.UI.Backend.PortfolioControllers.ExtraLowVoltage.Interfaces;
using Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;
using Desktop.Axis.UI.Backend.PortfolioModels;
using Desktop.Common.Infrastructure.Commons.Observer;
using static Shared.Axis.DomainModel.Transformation.Descriptors.PortfolioTransforms;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.CommonUIPrinting;

namespace Desktop.Axis.UI.Backend.PortfolioControllers.ExtraLowVoltage;

/// <summary>
/// The extra low voltage technology controller.
/// </summary>
/// <seealso cref="IExtraLowVoltageTechnologyController" />
public sealed class ExtraLowVoltageTechnologyController : IExtraLowVoltageTechnologyController, IChangeNotifiable
{
    private readonly IAxis _axis;
    /// <summary>
    /// Fetched once in the constructor; all later reads go through this instance.
    /// </summary>
    private readonly IPortfolioSettings _portfolioSettings;
    private readonly IAxisTransformController _transformController;
    private readonly IChangeObserver _changeObserver;

    /// <summary>
    /// Gets the field bus.
    /// </summary>
    public TechnologyFieldbus FieldBus { get; private set; }

    /// <summary>
    /// Gets the regenerative brake.
    /// </summary>
    public TechnologyRegenerativeBrake RegenerativeBrake { get; private set; }

    /// <summary>
    /// Raised if the Technology Options changed.
    /// </summary>
    public event EventHandler TechnologyChanged;

    /// <summary>
    /// Gets the safety options string.
    /// </summary>
    public string SafetyOptionsString { get; private set; }

    /// <summary>
    /// These ids are handed to Register in Initialize. Notify does not look at which of them
    /// occurred.
    /// </summary>
    private readonly HashSet<int> _portfolioNotifications =
    [
        20103,
        20110,
        20104,
    ];

    /// <inheritdoc/>
    public TechnologyPossibleValues PossibleValues { get; } = new();

    /// <summary>
    /// Initializes a new instance of the <see cref="ExtraLowVoltageTechnologyController"/> class.
    /// </summary>
    /// <param name="axis">The axis.</param>
    /// <param name="transformController">The transform controller.</param>
    /// <param name="changeObserver">The change observer.</param>
    public ExtraLowVoltageTechnologyController(
        IAxis axis,
        IAxisTransformController transformController,
        IChangeObserver changeObserver)
    {
        _axis = axis;
        _transformController = transformController;
        _changeObserver = changeObserver;
        _portfolioSettings = _axis.GetPortfolioSettings();
    }

    /// <inheritdoc />
    public void Deinitialize()
    {
        // Unregisters for this axis id only, matching the Register call in Initialize.
        _changeObserver.UnRegister(this, _axis.Id);
    }

    /// <inheritdoc/>
    public void Initialize()
    {
        // HandleChange at the end of Initialize reads these same values again and raises the
        // events, so subscribers are told about them either way.
        FieldBus = _portfolioSettings.GetPortfolioFieldbus();
        RegenerativeBrake = _portfolioSettings.GetPortfolioRegenerativeBrake();
        SafetyFunctions safetyFunctions = _portfolioSettings.GetSafetyFunctions();
        // Joins the safety function values into one string with ", " between entries.
        SafetyOptionsString = safetyFunctions.ValuesAsStringWithDescription(true, ", ");

        _changeObserver.Register(this, _axis.Id, _portfolioNotifications);
        HandleChange();
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        HandleChange();
    }

    private void HandleChange()
    {
        // TechnologyChanges runs first. Handlers of the first TechnologyChanged event see the new
        // fieldbus and brake but the old safety string, and only the second event shows all values
        // updated.
        TechnologyChanges();
        SafetyChanged();
    }

    private void TechnologyChanges()
    {
        FieldBus = _portfolioSettings.GetPortfolioFieldbus();
        RegenerativeBrake = _portfolioSettings.GetPortfolioRegenerativeBrake();

        TechnologyChanged?.Invoke(this, EventArgs.Empty);
    }

    private void SafetyChanged()
    {
        SafetyFunctions safetyFunctions = _portfolioSettings.GetSafetyFunctions();
        SafetyOptionsString = safetyFunctions.ValuesAsStringWithDescription(true, ", ");

        TechnologyChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <inheritdoc/>
    public void SaveFieldBus(TechnologyFieldbus value)
    {
        ChangeFieldBus fieldBusTransform = new(value);
        // Saves without updating FieldBus; the property changes only when HandleChange next runs.
        _transformController.TransformAllInScope(_axis.Id, fieldBusTransform).Save();
    }

    /// <inheritdoc/>
    public void SaveRegenerativeBrake(TechnologyRegenerativeBrake value)
    {
        ChangeRegenerativeBrake regenerativeBrakeTransform = new(value);
        // As with SaveFieldBus, RegenerativeBrake is refreshed only by HandleChange.
        _transformController.TransformAllInScope(_axis.Id, regenerativeBrakeTransform).Save();
    }

    /// <summary>
    /// Explicit interface member that returns the runtime type of this controller.
    /// </summary>
    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }
}
