/*
 * Shows the product's certificate set as two check boxes, CE and ULR_CSA, over the flags enum
 * ProductCertificates. Each box change rebuilds the combined flags and sends them to the
 * controller. When the controller raises DataChanged, the flags are split back into the two boxes
 * without being sent back.
 */
using Desktop.Axis.UI.Backend.PortfolioControllers.ExtraLowVoltage.Interfaces;
using Desktop.Common.UI.Frontend;
using Microsoft.Practices.Prism.Mvvm;
using Shared.Common.DomainModel.Commons.Enums;
using System;

namespace Desktop.Axis.UI.Frontend.ViewModels.PortfolioSelectionExtraLowVoltage.SubViewModels;

public class ExtraLowVoltageCertificatesViewModel : BindableBase, IViewModel
{
    public ExtraLowVoltageCertificatesViewModel(
        IExtraLowVoltageCertificatesController controller)
    {
        _controller = controller;
    }

    public void Initialize()
    {
        // Subscribed before the controller initializes, so a DataChanged raised during Initialize
        // is not missed.
        _controller.DataChanged += OnDataChanged;
        _controller.Initialize();
    }

    public void Deinitialize()
    {
        _controller.DataChanged -= OnDataChanged;
        _controller.Deinitialize();
    }

    private void OnDataChanged(object sender, EventArgs e)
    {
        SetCertificates(_controller.ProductCertificates);
    }

    public bool CE
    {
        get => _ce;
        set
        {
            if (SetProperty(ref _ce, value))
            {
                _controller.SetProductCertificates(GetCertificates());
            }
        }
    }

    public bool ULR_CSA
    {
        get => _ulr_CSA;
        set
        {
            if (SetProperty(ref _ulr_CSA, value))
            {
                _controller.SetProductCertificates(GetCertificates());
            }
        }
    }

    /// <summary>
    /// Starts from None and ORs in one flag per ticked box: both ticked gives ULR_CSA | CE, and
    /// neither gives None.
    /// </summary>
    public ProductCertificates GetCertificates()
    {
        var productCertificates = ProductCertificates.None;
        if (ULR_CSA)
        {
            productCertificates |= ProductCertificates.ULR_CSA;
        }

        if (CE)
        {
            productCertificates |= ProductCertificates.CE;
        }

        return productCertificates;
    }

    public void SetCertificates(ProductCertificates certificates)
    {
        // The fields are set directly so the setters' calls to the controller are skipped. The
        // empty property name then tells bindings that every property may have changed.
        _ce = certificates.HasFlag(ProductCertificates.CE);
        _ulr_CSA = certificates.HasFlag(ProductCertificates.ULR_CSA);
        OnPropertyChanged(string.Empty);
    }

    private bool _ce;
    private bool _ulr_CSA;

    private readonly IExtraLowVoltageCertificatesController _controller;
}
