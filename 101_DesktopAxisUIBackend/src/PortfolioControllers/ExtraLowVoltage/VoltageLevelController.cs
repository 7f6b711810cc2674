/*
 * Reads the supply system voltage level and drive type of an axis portfolio, and switches the axis
 * kind when a UI picks a new voltage level. Initialize registers for the notification id in
 * _portfolioNotifications and raises DataChanged. Each Notify raises it again without caching
 * anything, so handlers call the getters, which read the portfolio settings live.
 */
using System;
using System.Collections.Generic;
using Desktop.Axis.UI.Backend.PortfolioControllers.ExtraLowVoltage.Interfaces;
using Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;
using Desktop.Common.Infrastructure.Commons.Observer;
using Shared.Axis.DomainModel;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.ChangeListener;

namespace Desktop.Axis.UI.Backend.PortfolioControllers.ExtraLowVoltage;

/// <summary>
///  The VoltageLevelController
/// </summary>
public sealed class VoltageLevelController
    : IVoltageLevelController, IChangeNotifiable
{
    private readonly IAxis _axis;
    private readonly IAxisTransformController _transformController;
    private readonly IChangeObserver _changeObserver;
    private readonly HashSet<int> _portfolioNotifications;

    /// <summary>
    /// Initializes a new instance of the <see cref="VoltageLevelController"/> class.
    /// </summary>
    /// <param name="axis">The axis.</param>
    /// <param name="transformController">The transform controller.</param>
    /// <param name="changeObserver">The change observer.</param>
    public VoltageLevelController(
        IAxis axis,
        IAxisTransformController transformController,
        IChangeObserver changeObserver)
    {
        _axis = axis;
        _transformController = transformController;
        _changeObserver = changeObserver;
        _portfolioNotifications = [20117];
    }

    /// <summary>
    /// Gets the axis identifier.
    /// </summary>
    public string AxisId
    {
        get { return _axis.Id; }
    }

    /// <inheritdoc />
    public void Initialize()
    {
        _changeObserver.Register(this, _axis.Id, _portfolioNotifications);
        HandleChange();
    }

    /// <inheritdoc />
    public void Deinitialize()
    {
        // Drops every registration this instance holds, not only the one for AxisId.
        _changeObserver.UnRegisterAll(this);
    }

    /// <inheritdoc />
    public event EventHandler DataChanged;

    /// <inheritdoc />
    public void SetSupplySystemVoltageLevel(SupplySystemVoltageLevel value)
    {
        // Maps voltage level to axis kind: a level for which IsExtraLowVoltage is true selects
        // ExtraLowVoltageSingleAxis, and every other level selects SingleAxis.
        AxisKind axisKind = value.IsExtraLowVoltage()
            ? AxisKinds.ExtraLowVoltageSingleAxis
            : AxisKinds.SingleAxis;

        // Transforms the axis to the chosen kind and saves, even when the kind is unchanged. When
        // _transformController is null, nothing is transformed or saved.
        _transformController?.TransformAllInScope(
                                  AxisId,
                                  axisKind)
                             .Save();
    }

    /// <inheritdoc />
    public SupplySystemVoltageLevel GetSupplySystemVoltageLevel()
    {
        return _axis.GetPortfolioSettings().GetSupplySystemVoltageLevel();
    }

    /// <inheritdoc />
    public AxisDriveType GetAxisDriveType()
    {
        return _axis.GetPortfolioSettings().GetAxisDriveType();
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        HandleChange();
    }

    private void HandleChange()
    {
        // The event carries no data; handlers call the getters for the current values.
        DataChanged?.Invoke(this, EventArgs.Empty);
    }

    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }
}
