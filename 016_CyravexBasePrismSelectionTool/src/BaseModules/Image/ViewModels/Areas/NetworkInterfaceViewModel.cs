/*
 * View model for a single network interface marker drawn on a device graphic, at a fixed 16 by 16
 * size. Its bindable properties read straight from the wrapped interface: color by network type,
 * redundancy blocking flags stored as string properties, connection state looked up in the
 * solution graph, and position within the article. ResizeNetworkComponents sets the scale and
 * margin that the view binds to, and it raises change notifications for both. Export methods
 * return nothing.
 */
using Cyravex.Windows;
using System;
using System.Windows;
using Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ValueObjects;
using Cyravex.Business.SelectionTool.Model.Network;
using Cyravex.Windows.Prism;

namespace Cyravex.Base.Prism.SelectionTool.BaseModules.Image.ViewModels.Areas;

internal class NetworkInterfaceViewModel : GraphicBaseViewModel
{
    private NetworkInterface _networkInterface;

    public NetworkInterfaceViewModel(NetworkInterface networkInterface, GraphicMetaInfos graphicMetaInfos,
        bool isWebGraphic = false) : base(graphicMetaInfos, isWebGraphic)
    {
        _networkInterface = networkInterface;
        GraphicWidth = 16;
        GraphicHeight = 16;
    }

    public string ComponentColor
    {
        get
        {
            // A missing interface, for example after Dispose, maps to the same value used for
            // unknown network types.
            if (null == _networkInterface) return "#00FFFFFF";

            // Ethernet and Profinet share one color. Both Dc24Volt variants share another.
            return _networkInterface.NetworkType switch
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

    public bool IsBlocked
    {
        // This is true only when the stored value's text equals "True". A missing property or any
        // other value reads as false.
        get => _networkInterface.GetProperty("IsBlockedByRedundancy")?.ToString() ==
               bool.TrueString;
    }

    public bool IsHiddenByBlocking
    {
        get => _networkInterface.GetProperty("IsHiddenByRedundancyBlocking")?.ToString() ==
               bool.TrueString;
    }

    public bool IsConnected
    {
        get => NetworkHelper.IsConnected(this.SolutionGraph, _networkInterface);
    }

    public Thickness Margin { get; private set; }

    public string NetworkType
    {
        get => _networkInterface.NetworkType;
    }

    public int Position
    {
        // An interface without a position in its article is treated as position 0.
        get => _networkInterface.PositionInArticle ?? 0;
    }

    public double ResizeCoefficient { get; private set; }

    public override void Dispose()
    {
        base.Dispose();

        // The interface reference is released only after base disposal. Members other than
        // ComponentColor dereference it without a check.
        _networkInterface = null;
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

    public override IIdentifiable<string> GetIdentifiable()
    {
        return _networkInterface;
    }

    public override string GetIdentifierId()
    {
        return _networkInterface.Id;
    }

    public override void RefreshPresenter()
    {
    }

    internal override void ResizeNetworkComponents(double resizeCoefficient)
    {
        // The coefficient is divided by 3.125 for the scale, while the margin uses it undivided.
        // For example, a coefficient of 2 gives ResizeCoefficient 0.64 and twice the base margin
        // on every side.
        ResizeCoefficient = resizeCoefficient / 3.125;
        // A notification is raised after each assignment so bindings pick up the new values, since
        // the setters are plain auto-properties.
        RaisePropertyChanged(nameof(ResizeCoefficient));
        Margin = new Thickness(
            resizeCoefficient * PortAndNetworkInterfaceMargin.Left,
            resizeCoefficient * PortAndNetworkInterfaceMargin.Top,
            resizeCoefficient * PortAndNetworkInterfaceMargin.Right,
            resizeCoefficient * PortAndNetworkInterfaceMargin.Bottom);
        RaisePropertyChanged(nameof(Margin));
    }
}
