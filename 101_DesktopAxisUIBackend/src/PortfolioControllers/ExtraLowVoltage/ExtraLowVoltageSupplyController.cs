/*
 * Presents the supply voltage, phase count and frequency of an axis portfolio to a UI and writes
 * edits back as ChangeSupplySystem transforms. The portfolio settings object is fetched once in
 * the constructor and reused by HandleChange, which rebuilds VoltageInformation from it and raises
 * DataChanged. Initialize registers for the notification id in _portfolioNotifications and then
 * refreshes, and each Notify refreshes again. Setting the divergent voltage reuses the other three
 * supply values from the cached VoltageInformation. That cache must be current for the saved
 * transform to keep them unchanged.
 */
using System;
using System.Collections.Generic;
using Desktop.Axis.UI.Backend.PortfolioControllers.ExtraLowVoltage.Interfaces;
using Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;
using Desktop.Axis.UI.Backend.PortfolioModels;
using Desktop.Common.Infrastructure.Commons.Observer;
using static Shared.Axis.DomainModel.Transformation.Descriptors.PortfolioTransforms;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.Infrastructure.Commons;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using Shared.Common.Infrastructure.Commons.NumericValue;
using Siemens.Sizer.Significance;
using Siemens.Sizer.UnitHandling.Ids;

namespace Desktop.Axis.UI.Backend.PortfolioControllers.ExtraLowVoltage;

/// <summary>
/// The extra low voltage supply controller.
/// </summary>
/// <seealso cref="IExtraLowVoltageSupplyController" />
public sealed class ExtraLowVoltageSupplyController : IExtraLowVoltageSupplyController, IChangeNotifiable
{
    private readonly IAxis _axis;
    private readonly IAxisTransformController _transformController;
    private readonly IChangeObserver _changeObserver;
    /// <summary>
    /// Captured once in the constructor. Every later HandleChange reads from this same instance
    /// rather than asking the axis again.
    /// </summary>
    private readonly IPortfolioSettings _portfolioSettings;
    private readonly HashSet<int> _portfolioNotifications;

    /// <summary>
    /// Initializes a new instance of the <see cref="ExtraLowVoltageSupplyController"/> class.
    /// </summary>
    /// <param name="axis">The axis.</param>
    /// <param name="transformController">The transform controller.</param>
    /// <param name="changeObserver">The change observer.</param>
    public ExtraLowVoltageSupplyController(
        IAxis axis,
        IAxisTransformController transformController,
        IChangeObserver changeObserver)
    {
        _axis = axis;
        _transformController = transformController;
        _changeObserver = changeObserver;
        _portfolioSettings = _axis.GetPortfolioSettings();
        _portfolioNotifications = [20107];

        // Placeholder with default voltages and zero numbers. It keeps VoltageInformation non-null
        // before Initialize has run HandleChange, since
        // SetNumericInputPermanentlyDivergentSupplyVoltage dereferences it.
        VoltageInformation = new VoltageInformation(
            new NumericInputValue(default(SZDouble), UnitGroupId.Voltage, false, default(NumberType), null, null),
            new NumericInputValue(default(SZDouble), UnitGroupId.Voltage, false, default(NumberType), null, null),
            0,
            0);
    }

    /// <inheritdoc/>
    public VoltageInformation VoltageInformation { get; private set; }

    /// <inheritdoc />
    public event EventHandler DataChanged;

    /// <inheritdoc />
    public void Initialize()
    {
        _changeObserver.Register(this, _axis.Id, _portfolioNotifications);
        HandleChange();
    }

    /// <inheritdoc />
    public void Deinitialize()
    {
        // Drops every registration of this instance.
        _changeObserver.UnRegisterAll(this);
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        HandleChange();
    }

    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }

    /// <inheritdoc/>
    public void SetNumericInputPermanentlyDivergentSupplyVoltage(Shared.Common.Infrastructure.Commons.NumericValue.NumericInputValue value)
    {
        // Only the divergent voltage comes from the argument, and a null value or a null
        // DomainValue becomes default. The standard voltage falls back to default when its cached
        // DomainValue is null.
        ChangeSupplySystem supplySystem = new(
            VoltageInformation.NumericInputStandardVoltageOfSupplySystem.DomainValue ?? default,
            value?.DomainValue ?? default,
            VoltageInformation.Frequency,
            VoltageInformation.MainsPhases);

        // If _transformController is null, the whole chain is skipped and nothing is saved. Unlike
        // SetSupplySystem, no refresh follows here.
        _transformController?.TransformAllInScope(_axis?.Id, supplySystem)
                             .Save();
    }

    /// <inheritdoc />
    public void SetSupplySystem(SupplySystemInformations info)
    {
        // Throws ArgumentNullException for a null info before any transform is built.
        ArgumentNullException.ThrowIfNull(info);

        // The same nominal voltage fills both voltage arguments below. For example, an entry whose
        // Voltage is 24 sends 24 as both the standard and the divergent voltage.
        SZDouble voltageNominal = new SZDouble((double)info.Voltage);

        ChangeSupplySystem supplySystem = new(
            voltageNominal,
            voltageNominal,
            info.Frequency,
            info.Phases);

        _transformController?.TransformAllInScope(_axis?.Id, supplySystem)
                             .Save();

        // Refreshes VoltageInformation and raises DataChanged immediately, without waiting for a
        // notification.
        HandleChange();
    }

    private void HandleChange()
    {
        VoltageInformation = new VoltageInformation(
            NumericInputFactory.CreateStandardVoltageOfSupplySystemNumericInput(_portfolioSettings),
            NumericInputFactory.CreatePermanentlyDivergentSupplyVoltageNumericInput(_portfolioSettings),
            _portfolioSettings.GetMainsPhases(),
            _portfolioSettings.GetFrequency());

        DataChanged?.Invoke(this, EventArgs.Empty);
    }
}
