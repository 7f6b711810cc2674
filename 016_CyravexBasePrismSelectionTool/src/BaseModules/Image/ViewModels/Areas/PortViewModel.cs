/*
 * View model for a single port marker on a device graphic. It colors itself by the network type of
 * the port's interface and reports the port's plug type group. It counts as connected when the
 * port's source and target differ. ResizeNetworkComponents sets the bound scale and margin and
 * raises change notifications. Unlike the interface marker, it sets no fixed graphic size, and its
 * export methods produce nothing.
 */
using Cyravex.Windows;
using System;
using System.Windows;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

public class PortViewModel : GraphicBaseViewModel
{
    private Port _port;

    public PortViewModel(Port port, GraphicMetaInfos graphicMetaInfos, bool isWebGraphic = false) : base(
        graphicMetaInfos, isWebGraphic)
    {
        _port = port;
    }

    public string ComponentColor
    {
        get
        {
            // A port with no interface gets the same value as an unknown network type. The port
            // itself is dereferenced first.
            if (null == _port.NetworkInterface) return "#00FFFFFF";

            return _port.NetworkInterface.NetworkType switch
            {
                "Dc24Volt" or "Dc24VoltRedundancy" => "#FFFF0000",
                "AsInterface" => "#FFFDBE00",
                "Ethernet" => "#FF05D737",
                "Profibus" => "#FFFF00FF",
                "Profinet" => "#FF05D737",
                "Wireless" => "#FF00FFFF",
                _ => "#00FFFFFF"
            };
        }
    }

    public string PortType
    {
        get => _port.PlugTypeGroup;
    }

    public Thickness Margin { get; private set; }

    public double ResizeCoefficient { get; private set; }
    /// <summary>
    /// This compares with the != operator of the Source and Target types, so a port whose source
    /// and target are equal counts as unconnected.
    /// </summary>
    public bool IsConnected => _port.Source != _port.Target;

    public override void Dispose()
    {
        base.Dispose();

        // The port is released after base disposal. Every member except ComponentColor's interface
        // check dereferences it unguarded.
        _port = null;
    }

    public override IIdentifiable<string> GetIdentifiable()
    {
        return _port;
    }

    public override object ExportImage(ImageEncoders imageEncoder = ImageEncoders.Png,
        ImageExportFormats outputFormat = ImageExportFormats.ApplicationFiles, double resolution = 96)
    {
        return null;
    }

    public override void ExportImageAsync(Action<object> exportCompletedCallBack,
        ImageEncoders imageEncoder = ImageEncoders.Png,
        ImageExportFormats outputFormat = ImageExportFormats.ApplicationFiles, double resolution = 96)
    {
    }

    public override string GetIdentifierId()
    {
        return _port.Id;
    }

    public override void RefreshPresenter()
    {
    }

    internal override void ResizeNetworkComponents(double resizeCoefficient)
    {
        // The divisor differs from the interface marker's 3.125. For example, a coefficient of 1
        // gives about 0.302 here and 0.32 there, while both get the same undivided margin.
        ResizeCoefficient = resizeCoefficient / 3.3125;
        RaisePropertyChanged(nameof(ResizeCoefficient));
        Margin = new Thickness(
            resizeCoefficient * PortAndNetworkInterfaceMargin.Left,
            resizeCoefficient * PortAndNetworkInterfaceMargin.Top,
            resizeCoefficient * PortAndNetworkInterfaceMargin.Right,
            resizeCoefficient * PortAndNetworkInterfaceMargin.Bottom);
        RaisePropertyChanged(nameof(Margin));
    }
}
