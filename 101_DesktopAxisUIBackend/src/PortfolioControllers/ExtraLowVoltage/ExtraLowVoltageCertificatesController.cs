/*
 * Mirrors the product certificates of an axis portfolio for a UI layer and writes user choices
 * back through the transform controller. Initialize registers with the change observer for this
 * axis and the single notification id in _notifications. It then calls HandleChange, so
 * ProductCertificates is filled and DataChanged fires once before any notification arrives. Every
 * later Notify reloads the value from the portfolio settings and raises DataChanged again.
 * SetProductCertificates does not update the cached property; that value changes only when
 * HandleChange runs.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Desktop.Axis.UI.Backend.PortfolioControllers.ExtraLowVoltage.Interfaces;
using Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;
using Desktop.Common.Infrastructure.Commons.Observer;
using static Shared.Axis.DomainModel.Transformation.Descriptors.PortfolioTransforms;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.ChangeListener;

namespace Desktop.Axis.UI.Backend.PortfolioControllers.ExtraLowVoltage;

/// <summary>
/// The extra low voltage certificates controller.
/// </summary>
/// <seealso cref="IExtraLowVoltageCertificatesController" />
public sealed class ExtraLowVoltageCertificatesController : IExtraLowVoltageCertificatesController, IChangeNotifiable
{
    private readonly IAxis _axis;
    private readonly IAxisTransformController _transformController;
    private readonly IChangeObserver _changeObserver;
    private readonly HashSet<int> _notifications;

    /// <summary>
    /// Initializes a new instance of the <see cref="ExtraLowVoltageCertificatesController"/> class.
    /// </summary>
    /// <param name="axis">The axis.</param>
    /// <param name="transformController">The transform controller.</param>
    /// <param name="changeObserver">The change observer.</param>
    public ExtraLowVoltageCertificatesController(
        IAxis axis,
        IAxisTransformController transformController,
        IChangeObserver changeObserver)
    {
        _axis = axis;
        _transformController = transformController;
        _changeObserver = changeObserver;
        // This id set is handed to Register in Initialize. Notify does not inspect which ids
        // occurred; any call refreshes.
        _notifications = [20108];
    }

    /// <inheritdoc/>
    public ProductCertificates ProductCertificates { get; private set; }

    /// <inheritdoc/>
    public event EventHandler DataChanged;

    public void Deinitialize()
    {
        // Unregisters this controller for this axis id only, mirroring the Register call in
        // Initialize.
        _changeObserver.UnRegister(this, _axis.Id);
    }

    public void Initialize()
    {
        _changeObserver.Register(this, _axis.Id, _notifications);
        HandleChange();
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        HandleChange();
    }

    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }

    private void HandleChange()
    {
        // The value is read fresh from the portfolio settings on every change, so the property is
        // only as current as the last Initialize or Notify.
        ProductCertificates = _axis.GetPortfolioSettings().GetProductCertificates();
        DataChanged?.Invoke(this, EventArgs.Empty);
    }

    /// <inheritdoc/>
    public void SetProductCertificates(ProductCertificates productCertificates)
    {
        // Compares against the live portfolio value, not the cached property. A call with an
        // unchanged value therefore creates no transform and no Save.
        if (_axis.GetPortfolioSettings()
                 .GetProductCertificates() != productCertificates)
        {
            ChangeProductCertificates transform = new(productCertificates);
            _transformController.TransformAllInScope(_axis.Id, transform).Save();
        }
    }
}
