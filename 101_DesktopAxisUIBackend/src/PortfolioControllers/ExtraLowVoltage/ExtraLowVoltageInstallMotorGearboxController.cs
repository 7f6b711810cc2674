/*
 * Lets a UI read and change the drive type and gearbox portfolio of an axis, and reports whether
 * the integrated-converter option is enabled. It keeps no copy of portfolio data: both getters
 * read the axis portfolio settings on every call. Both setters build a transform and save it for
 * the axis scope. Initialize subscribes to the ids in _portfolioNotifications and raises
 * DataChanged once, and each Notify raises it again, so listeners re-query through the getters.
 * Deinitialize drops all of this controller's registrations.
 */
using System;
using System.Collections.Generic;
using Desktop.Axis.UI.Backend.PortfolioControllers.ExtraLowVoltage.Interfaces;
using Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;
using Desktop.Common.Infrastructure.Commons.Observer;
using static Shared.Axis.DomainModel.Transformation.Descriptors.PortfolioTransforms;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel;
using Shared.Common.DomainModel.Commons;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.ChangeListener;

namespace Desktop.Axis.UI.Backend.PortfolioControllers.ExtraLowVoltage;

/// <summary>
/// The extra low voltage install motor/gearbox controller.
/// </summary>
public class ExtraLowVoltageInstallMotorGearboxController : IExtraLowVoltageInstallMotorGearboxController, IChangeNotifiable
{
    /// <summary>
    /// These ids are handed to Register in Initialize. Notify treats every one of them alike and
    /// ignores which ones occurred.
    /// </summary>
    private readonly HashSet<int> _portfolioNotifications;

    /// <summary>
    /// Initializes a new instance of the <see cref="ExtraLowVoltageInstallMotorGearboxController"/> class.
    /// </summary>
    /// <param name="axis">The axis.</param>
    /// <param name="transformController">The transform controller.</param>
    /// <param name="changeObserver">The change observer.</param>
    /// <param name="featureToggleState">The feature toggle state.</param>
    public ExtraLowVoltageInstallMotorGearboxController(
        IAxis axis,
        IAxisTransformController transformController,
        IChangeObserver changeObserver,
        IFeatureToggleState featureToggleState)
    {
        Axis = axis;
        TransformController = transformController;
        ChangeObserver = changeObserver;
        FeatureToggleState = featureToggleState;
        _portfolioNotifications =
        [
            20112,
            20102,
            20104,
            20105,
            20115,
            20999,
            20998,
        ];
    }

    /// <summary>
    /// Gets the axis.
    /// </summary>
    public IAxis Axis { get; }

    /// <summary>
    /// Gets the transform controller.
    /// </summary>
    public IAxisTransformController TransformController { get; }

    /// <summary>
    /// Gets the change observer.
    /// </summary>
    public IChangeObserver ChangeObserver { get; }

    /// <summary>
    /// Gets the feature toggle state
    /// </summary>
    public IFeatureToggleState FeatureToggleState { get; }

    /// <inheritdoc />
    public void Initialize()
    {
        ChangeObserver.Register(this, Axis.Id, _portfolioNotifications);
        HandleChange();
    }

    /// <inheritdoc />
    public void Deinitialize()
    {
        // Removes every registration this instance holds, not only the one made for Axis.Id.
        ChangeObserver.UnRegisterAll(this);
    }

    /// <inheritdoc />
    public event EventHandler DataChanged;

    /// <inheritdoc />
    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        HandleChange();
    }

    private void HandleChange()
    {
        // The event carries no data; handlers must call GetAxisDriveType or GetGearboxPortfolio to
        // see the new state.
        DataChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <inheritdoc />
    public void SetAxisDriveType(AxisDriveType value)
    {
        ChangeExtraLowVoltageAxisDriveType axisDriveTransform = new(
            value);

        // Saves unconditionally, even when value equals the current drive type.
        TransformController.TransformAllInScope(
            Axis.Id,
            axisDriveTransform).Save();
    }

    /// <inheritdoc />
    public AxisDriveType GetAxisDriveType()
    {
        return Axis.GetPortfolioSettings().GetAxisDriveType();
    }

    /// <inheritdoc />
    public void SetGearboxPortfolio(GearboxPortfolio value)
    {
        // Passes value.CloneSafe() to the transform rather than the caller's instance, in line
        // with the interface contract that the portfolio is cloned.
        ChangeGearboxPortfolio gearboxPortfolioTransform = new(value.CloneSafe());

        TransformController.TransformAllInScope(
            Axis.Id,
            gearboxPortfolioTransform).Save();
    }

    /// <inheritdoc />
    public GearboxPortfolio GetGearboxPortfolio()
    {
        // Read live on each call; nothing is cached in this controller.
        return Axis.GetPortfolioSettings().GetGearBoxForPortfolio();
    }

    /// <inheritdoc />
    public bool IntegratedConverterIsAvailable()
    {
        // Returns false when no feature toggle state was supplied or when its
        // ELVIntegratedConverter flag is false.
        return FeatureToggleState?.ELVIntegratedConverter ?? false;
    }

    /// <summary>
    /// Explicit interface member that returns the runtime type of this controller.
    /// </summary>
    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }
}
