/*
 * Mirrors the product certificates of one axis for the UI and writes changes back through a
 * transform. Initialize registers for one change notification id on the axis and loads the current
 * value. Each notification reloads the value from the portfolio settings and raises DataChanged.
 * SetProductCertificates transforms and saves only when the new value differs from the stored one.
 */
using Desktop.Axis.UI.Backend.PortfolioControllers.Helpers;
using Desktop.Axis.UI.Backend.PortfolioControllers.Interfaces;
using Desktop.Common.Infrastructure.Commons.Observer;
using Desktop.Common.UI.Backend.Controller;
using Shared.Axis.DomainModel.Transformation;
using static Shared.Axis.DomainModel.Transformation.Descriptors.PortfolioTransforms;
using Shared.Axis.Infrastructure.Adapter.Interfaces;
using Shared.Common.DomainModel.Commons.Enums;
using Shared.Common.Infrastructure.Commons.ChangeListener;
using System;
using System.Collections.Generic;

namespace Desktop.Axis.UI.Backend.PortfolioControllers;

public sealed class CertificatesController : ICertificatesController, IController, IChangeNotifiable
{
    private readonly IAxis _axis;
    private readonly IAxisTransformController _transformController;
    private readonly HashSet<int> _notifications = new HashSet<int> { 20108 };
    private readonly IChangeObserver _changeObserver;
    /// <summary>
    /// Set only in HandleChangeOrCreated, so it holds a loaded value only after Initialize has run.
    /// </summary>
    public ProductCertificates ProductCertificates { get; private set; }
    public event EventHandler? DataChanged;

    public CertificatesController(IAxis axis, IAxisTransformController transformController, IChangeObserver changeObserver)
    {
        _axis = axis;
        _transformController = transformController;
        _changeObserver = changeObserver;
    }

	public void Deinitialize()
    {
        _changeObserver.UnRegister(this, _axis.Id);
    }

    public void Initialize()
    {
        _changeObserver.Register(this, _axis.Id, _notifications);
        HandleChangeOrCreated(null, null);
    }

    public void Notify(IReadOnlySet<OccurredNotifications> notifications)
    {
        HandleChangeOrCreated(this, EventArgs.Empty);
    }

    /// <summary>
    /// The settings are fetched again from the axis on every call rather than cached; sender and
    /// event arguments are unused.
    /// </summary>
    private void HandleChangeOrCreated(object? sender, EventArgs e)
    {
        ProductCertificates = _axis.GetPortfolioSettings().GetProductCertificates();
        DataChanged?.Invoke(this, EventArgs.Empty);
    }

    public void SetProductCertificates(ProductCertificates productCertificates)
    {
        // Skips the transform when the value is unchanged, so repeating the current selection
        // causes no save.
        if (_axis.GetPortfolioSettings().GetProductCertificates() != productCertificates)
        {
            var changedProductCertificates = new ChangeProductCertificates(productCertificates);
            _transformController.TransformAllInScope(_axis.Id, changedProductCertificates).Save();
        }
    }

    /// <summary>
    /// The GetType call inside binds to object.GetType, not to this member, so it returns the
    /// runtime type without recursion.
    /// </summary>
    Type IChangeNotifiable.GetType()
    {
        return GetType();
    }
}
